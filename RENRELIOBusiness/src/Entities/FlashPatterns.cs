using System.Security.Permissions;
namespace RENRELIO.Business.Entities
{    
    /// <summary>
    /// Flash pattern entry for the ILS tabs; the shared fields come from CommonNorvinorILS and
    /// this adds only a category.
    /// </summary>
    public class FlashPatterns : CommonNorvinorILS
    {
        public int CatagoryType { get; set; }      
    }
}
