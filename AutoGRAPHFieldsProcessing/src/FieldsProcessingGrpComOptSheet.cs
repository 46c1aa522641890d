/*
 * Settings sheet control for a group in the fields processing module. It holds a shell reference,
 * a list of units, a first-paint flag and a pen mask constant.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using AGInterfaces;

namespace AutoGRAPHFieldsProcessing
{
    public class FieldsProcessingGrpComOptSheet : ModuleControl
    {
        private readonly IAutoGRAPHShell _shellProvider;

        private readonly List<Unit> _unitList = new List<Unit>();

        private bool _isFirstPaint = true;
        
        private const uint PenMask = 0xFF00FF00;

        public FieldsProcessingGrpComOptSheet()
        {
        }

    }
}
