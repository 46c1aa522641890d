/*
 * Settings sheet control for a single device, holding a shell reference and a base folder path.
 */
using System.Windows.Forms;
using AGInterfaces;

namespace AutoGRAPHFieldsProcessing
{
    public class FieldsProcessingModIndOptSheet : ModuleControl
    {
        private IAutoGRAPHShell            _shellProvider;
        private string                     _baseFolder;

        public FieldsProcessingModIndOptSheet()
        {
        }
    }
}
