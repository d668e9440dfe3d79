/*
 * Contract for an object that fills itself from JSON config text.
 */
namespace Tiny.Config
{
    public interface IConfigDataList
    {
        void ParseJsonConfigData(string jsonContent);
    }
}
