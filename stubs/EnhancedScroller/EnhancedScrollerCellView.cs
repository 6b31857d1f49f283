// Stand-in for EnhancedScroller (EnhancedUI.EnhancedScroller): the base of a cell view that the
// scroller lays out; game cell views derive from it.
using System;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScrollerCellView : MonoBehaviour
    {
    }
}
