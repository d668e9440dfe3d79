using Assets.Sources.Views;
using UnityEngine;
namespace uMVVM.Sources
{
    public class Install : MonoBehaviour
    {
        public TestView testView;
        // Start is called before the first frame update
        void Start()
        {
            testView.Reveal(true, null);
        }
    }
}
