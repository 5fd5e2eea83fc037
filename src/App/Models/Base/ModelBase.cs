/*
 * Empty common base for several model classes; it adds no state or behavior.
 */
namespace Modules.App.Models.Base
{
    public class ModelBase
    {
        public ModelBase()
        {
        }
    }
}
