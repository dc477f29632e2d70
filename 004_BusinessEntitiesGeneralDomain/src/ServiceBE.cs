/*
 * Service record whose Order and Activo are nullable, so null stays distinct from zero or false.
 */
namespace BusinessEntities.GeneralDomain
{
    public class ServiceBE
    {
        public int Id { get; set; }
        public int? Order { get; set; }
        public bool? Activo { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
    }
}
