/*
 * Holds one real-name backend and forwards every call to it. The constructor always creates the
 * Android implementation, and the shown code never clears that field. The NotImplementedException
 * branches therefore run only if the field is null.
 */
namespace FenvaDex.Union
{
    using System;

    public class LGRealNameService : Singeton<LGRealNameService>
    {
        private LGAbsRealName _lgAbsRealName;

        public LGRealNameService()
        {
            _lgAbsRealName = new LGAndroidRealName();
        }
        
        public void Init()
        {
            _lgAbsRealName.Init();
        }


        public void CheckDeviceRealName(Action<bool, bool> onSuccess = null, Action<int, string> onFail = null)
        {
            if (_lgAbsRealName != null)
            {
                // Either callback may be null; both are passed to the backend as they are, and
                // results come back through them rather than as a return value.
                _lgAbsRealName.CheckDeviceRealName(onSuccess,onFail);
            }
            else
            {
               throw new NotImplementedException();
            }
        }

        public void RealNameAuth()
        {
            if (_lgAbsRealName != null)
            {
                _lgAbsRealName.RealNameAuth();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void Dispose()
        {
            if (_lgAbsRealName != null)
            {
                _lgAbsRealName.Dispose();
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
