/*
 * Base for config rows; ConfigDataList calls ParseField on each row after JSON deserialization.
 */
using System;
using UnityEngine;
using Tiny.Gamelogic;

namespace Tiny.Config
{
    [Serializable]
    public class ConfigBase
    {
        public virtual void ParseTxtConfigData(string content)
        {

        }
        public virtual void ParseField()
        {

        }

    }
}
