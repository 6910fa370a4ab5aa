// Stand-in for combit List & Label 21 (a commercial report renderer and designer that cannot be had here).
// This file replaces DesignerWorkspace, the designer settings. The designer of the stand-in opens nothing,
// so the prohibited actions are only kept.

using System.Collections.Generic;

namespace combit.ListLabel21
{
    public class DesignerWorkspace
    {
        internal DesignerWorkspace()
        {
        }

        public List<LlDesignerAction> ProhibitedActions { get; } = new List<LlDesignerAction>();
    }
}
