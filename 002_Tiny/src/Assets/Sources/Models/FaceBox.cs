/*
 * Data holder for a name, an integer level, a face string and a Badge.
 */
namespace Assets.Sources.Models
{
    public class FaceBox
    {
        public string Name { get; set; }
        public int Level { get; set; }
        public string Face { get; set; }
        public Badge Badge { get; set; }
    }

		
}
