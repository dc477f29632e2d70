/*
 * A function type: a string Id plus its Description text.
 */
namespace BusinessEntities.BusinessProcess.Function
{
    public class TypeBE
    {
        public string Id
        {
            get; set;
        }

        public string Description
        {
            get; set;
        }

    }
}
