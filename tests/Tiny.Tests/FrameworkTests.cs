using System.Collections.Generic;
using Tiny.Fsm;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one global world, so tests that run frames must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tiny.Tests
{
    public class FrameworkTests
    {
        // A machine whose states record what they see; Boot changes state from inside OnEnter, as
        // the game states do (asset update → preload → login in one call chain).
        private class Machine
        {
            public readonly List<string> log = new List<string>();
        }

        private class Boot : FsmState<Machine>
        {
            protected override void OnEnter(IFsm<Machine> fsm)
            {
                fsm.Owner.log.Add("enter Boot");
                ChangeState<Run>(fsm);
                // This is logged after Run's enter, so ChangeState leaves Boot and enters Run
                // before it returns.
                fsm.Owner.log.Add("Boot after change");
            }

            protected override void OnUpdate(IFsm<Machine> fsm, float elapseSeconds, float realElapseSeconds)
            {
                fsm.Owner.log.Add("update Boot");
            }

            protected override void OnLeave(IFsm<Machine> fsm, bool isShutdown)
            {
                fsm.Owner.log.Add("leave Boot " + isShutdown);
            }
        }

        private class Run : FsmState<Machine>
        {
            protected override void OnEnter(IFsm<Machine> fsm)
            {
                fsm.Owner.log.Add("enter Run");
            }

            protected override void OnUpdate(IFsm<Machine> fsm, float elapseSeconds, float realElapseSeconds)
            {
                fsm.Owner.log.Add("update Run " + elapseSeconds);
            }

            protected override void OnLeave(IFsm<Machine> fsm, bool isShutdown)
            {
                fsm.Owner.log.Add("leave Run " + isShutdown);
            }
        }

        [Fact]
        public void FsmChangesStateFromOnEnterTicksCurrentStateAndShutsDown()
        {
            FsmManager manager = new FsmManager();
            Machine machine = new Machine();
            IFsm<Machine> fsm = manager.CreateFsm("machine", machine, new Boot(), new Run());

            fsm.Start<Boot>();
            // Only the current state is ticked, so the log gains "update Run 0.5" and no "update
            // Boot".
            manager.Update(0.5f, 0.5f);
            manager.DestroyFsm(fsm);
            // After DestroyFsm, this update adds nothing, and Run's leave was logged with
            // isShutdown true.
            manager.Update(0.5f, 0.5f);

            Assert.Equal(new[] { "enter Boot", "leave Boot False", "enter Run", "Boot after change", "update Run 0.5", "leave Run True" }, machine.log);
        }

        [Fact]
        public void UIManagerOpensHidesAndDestroysAContext()
        {
            // Reset at both ends, so this test's UI objects neither meet nor outlive other tests'
            // objects.
            Engine.Reset();
            UIManager ui = UIManager.Instance;

            TipView view = ContextBase<TipContext>.Instance.OpenView<TipView>();
            TipContext context = ui.Get<TipContext>();
            Assert.NotNull(context);
            Assert.Same(ui.uiCanvasPopupBox, context.transform.parent);
            Assert.True(view.gameObject.activeInHierarchy);
            // Opening a context that is already open returns that same instance.
            Assert.Same(context, ui.Open<TipContext>());

            // The revealed view listens for tips.
            PopupBoxManager.ShowFlutterPopupBox("tip text");
            FlutterPopupBox tip = Object.FindObjectOfType<FlutterPopupBox>();
            Assert.Equal("tip text", tip.transform.Find("Text").GetComponent<Text>().text);

            // With no arguments, Close only deactivates the context, and Get still returns it.
            ui.Close<TipContext>();
            Assert.False(context.gameObject.activeSelf);
            Assert.Same(context, ui.Get<TipContext>());

            ui.Close<TipContext>(true, true);
            // Unity's overloaded == reports a destroyed object as null, though the reference
            // remains.
            Assert.True(context == null);
            Assert.Null(ui.Get<TipContext>());
            // The singleton no longer hands back the destroyed context.
            Assert.NotSame(context, ContextBase<TipContext>.Instance);
            Engine.Reset();
        }
    }
}
