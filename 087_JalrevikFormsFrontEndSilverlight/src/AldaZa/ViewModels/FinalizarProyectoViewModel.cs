/*
 * Declares an empty view model class with only a parameterless constructor.
 */
namespace AldaZa.ViewModels
{
    public class FinalizarProyectoViewModel
    {
        public FinalizarProyectoViewModel()
        {
        }
    }
}
