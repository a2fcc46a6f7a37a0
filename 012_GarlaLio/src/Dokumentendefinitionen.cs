/*
 * Declares an internal delegate type that takes no arguments and returns nothing.
 */
using System;
using System.Windows.Controls;

namespace GarlaLio
{
    #region Delegate Definitions

    delegate void AsyncOperation();
    #endregion

}
