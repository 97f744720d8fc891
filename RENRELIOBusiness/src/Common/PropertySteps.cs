/*
 * Plain record of a step option: integer ID, text key and display description.
 */
namespace RENRELIO.Business.Common
{
    public class PropertySteps
    {
        public int ID { get; set; }
        public string Key { get; set; }

        public string Description { get; set; }
    }
}
