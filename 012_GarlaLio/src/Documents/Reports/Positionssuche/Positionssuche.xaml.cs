/*
 * Supplies the data side of a position search page: Position objects carry a name plus header and
 * core-position flags, and PositionsDataTemplateSelector picks a header or item template from the
 * IsHeader flag by looking up resource keys from the rendering container. The Positionssuche page
 * holds one view model, and assigning a document to InputParam is what makes that view model
 * reload its positions, once per distinct document Id.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using log4net;
using System;
using System.Xml.Serialization;
using MinoTia;
using System.Windows.Controls;
using GarlaLio.MVVM.View;
using GarlaLio.DataAccess;
using GarlaLio.Interface;
using GarlaLio.Models.Entities;
using GalaSoft.MvvmLight.Messaging;
using Holders;

namespace GarlaLio.Documents.Reports.Positionssuche
{
    public class Position
    {
        public Position()
        {
        }
        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        bool isHeader;
        public bool IsHeader
        {
            get { return isHeader; }
            set { isHeader = value; }
        }

        bool isCorePosition;

        public bool IsCorePosition
        {
            get { return isCorePosition; }
            set { isCorePosition = value; }
        }
    }

    public class PositionsDataTemplateSelector : DataTemplateSelector
    {
        public PositionsDataTemplateSelector()
        {
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;

            // A null result, returned when the container is not a FrameworkElement or the item is
            // null or not a Position, leaves the template choice to WPF's default.
            if (element != null && item != null)
            {
                Position position = item as Position;
                if (position != null)
                {
                    // FindResource searches up the element tree and then application resources,
                    // and throws if the key is not defined anywhere.
                    if (position.IsHeader)
                        return element.FindResource("positionsHeaderTemplate") as DataTemplate;

                    return element.FindResource("positionsItemTemplate") as DataTemplate;
                }
            }
            return null;
        }
    }

	public partial class Positionssuche : WpBasicPageWrapper
	{
        private WpDocument inputParam;

        /// <summary>
        /// Created with the page; the InputParam setter is the only shown code that drives its
        /// RefreshPositions.
        /// </summary>
        private readonly PositionssucheViewModel positionSearch = new PositionssucheViewModel();
		
		public Positionssuche()
		{
			this.InitializeComponent();
        }


        public WpDocument InputParam
        {
            get
            {
                return inputParam;
            }
            set
            {
                if (value != null)
                {
                    // Null assignments and re-assigning a document with the same Id are ignored,
                    // so inputParam is never cleared and no repeat refresh happens.
                    if (inputParam == null || value.Id != inputParam.Id)
                    {
                        inputParam = value;

                        // A missing WpDefaultDocumentId goes through as its type's default value,
                        // and the label falls back to Name when ShortName is null, empty or
                        // whitespace, e.g. ShortName "  " with Name "Bau" passes "Bau".
                        this.positionSearch.RefreshPositions(inputParam.WpDefaultDocumentId.GetValueOrDefault(), !string.IsNullOrWhiteSpace(inputParam.ShortName) ? inputParam.ShortName : inputParam.Name);
                    }
                }
            }
        }
	}
}
