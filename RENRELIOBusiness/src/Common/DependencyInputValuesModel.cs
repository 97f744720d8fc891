/*
 * Plain pair of an integer value and its display description, with no persistence attributes.
 */
namespace RENRELIO.Business.Common
{
    public class DependencyInputValuesModel
    {
        public int Value { get; set; }

        public string Description { get; set; }

    }
}
