/*
 * Plain record of an operator: integer id, text key and display description.
 */
namespace RENRELIO.Business.Common
{
    public class PrimaryOperatorModel
    {
        public int Id { get;set ;}

        public string Key { get; set; }

        public string Description { get; set; }

    }
}
