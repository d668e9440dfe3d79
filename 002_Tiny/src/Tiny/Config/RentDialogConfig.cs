/*
 * Serializable ConfigBase subclass holding plain integer and string fields, adding no logic.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class RentDialogConfig : ConfigBase
    {
        public int TypeId;

        public int Dialog;

        public int OriginalRequire;

        public int ExtraRequire;

        public string DialogTxt;
    }
}
