/*
 * Status and created/updated dates for entity classes that derive from it; Json.NET skips all
 * three when serializing.
 */
using Newtonsoft.Json;
using System;

namespace RENRELIO.Business
{
    public class BaseEntity
    {
        [JsonIgnoreAttribute]
        public int Status { get; set; }

        [JsonIgnoreAttribute]
        public DateTime CreatedDate { get; set; }

        [JsonIgnoreAttribute]
        public DateTime UpdatedDate { get; set; }
    }
}
