using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using MinoTia;
using MinoTia.Algorithm;
using GarlaLio.Controls;
using GarlaLio.Interface.Constants;
using GarlaLio.MVVM.View;
using GarlaLio.Models.Entities;

namespace GarlaLio.MVVM.Trees
{
    public partial class WpTreeItemMoveHelper
    {
        #region public Properties

        #endregion

        #region public Command members ADORNER

        #endregion

        #region private method(s)

        #endregion
    }
}
