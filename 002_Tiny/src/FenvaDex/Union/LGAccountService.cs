/*
 * Gives the game one shared account service, which forwards login, account switching, visitor
 * binding and visitor checks to an Android account object built in its constructor. Init goes
 * through the Android type directly, while the other calls go through the LGAbsAccount contract.
 */
using FenvaDex.Union;
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// 账户服务
    /// </summary>
    public class LGAccountService : Singeton<LGAccountService>
    {
        private LGAbsAccount _lgAbsAccount;

        public LGAccountService()
        {
            _lgAbsAccount = new LGAndroidAccount();
        }

        /// <summary>
        /// Sdk账户初始化接口
        /// </summary>
        public void Init()
        {
            // Init casts to LGAndroidAccount, so it works only while the field holds that type,
            // and unlike the other methods it does nothing when the field is null.
            if(_lgAbsAccount != null) 
            {
                ((LGAndroidAccount)_lgAbsAccount).Init();
            }            
        }

        /// <summary>
        /// 游戏登录账号，会拉起登录页面
        /// </summary>
        public void NormalLogin()
        {
            if(_lgAbsAccount != null) 
            {
                _lgAbsAccount.NormalLogin();
            }
            else
            {
                // A missing implementation surfaces as NotImplementedException, and the methods
                // below follow the same rule.
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 切换账号，会拉起登录页面
        /// </summary>
        public void SwitchAccount()
        {
            if (_lgAbsAccount != null)
            {
                _lgAbsAccount.SwitchAccount();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 游客绑定账号，会拉起登录页面
        /// </summary>
        public void VisitorBindAccount()
        {
            if (_lgAbsAccount != null)
            {
                _lgAbsAccount.VisitorBindAccount();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 当前账户状态是否为游客
        /// </summary>
        /// <returns></returns>
        public bool IsVisitor()
        {
            if (_lgAbsAccount != null)
            {
                return _lgAbsAccount.IsVisitor();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Dispose keeps the field set, so later calls still reach the disposed account object.
            if (_lgAbsAccount != null)
            {
                _lgAbsAccount.Dispose();
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
