/*
 * Keeps one shared list of WorkflowMenuItem controls in a static field; it stays null until a list
 * is assigned.
 */
using System.Collections.Generic;
using GarlaLio.Controls;

namespace Holders {
    internal sealed class WorkflowMenuItemsHolder {
        internal static List<WorkflowMenuItem> MenuItems;
    }
}
