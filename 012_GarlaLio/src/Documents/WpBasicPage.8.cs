using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using LinqToDB;
using MinoTia;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Presentation.Converters;
using System.Data;

namespace GarlaLio.Documents
{
    public partial class WpBasicPage : Page, IDisposable, INotifyPropertyChanged, IHasEventAggregator
    {

        /// <summary>
        /// Returns null when the formula is blank or the computed percentage is null. NaN is only
        /// the starting value: with a formula present it is always replaced by the computed result.
        /// </summary>
        private string BuildPercentageLabel(string calculationFormula, double? Ratingwert)
        {
            double? Result = double.NaN;
            if (!string.IsNullOrWhiteSpace(calculationFormula))
            {
                 
                Result = ComputeDocumentPercentage(Ratingwert);
                
            }

            if (!string.IsNullOrWhiteSpace(calculationFormula))
            {
                if (Result.HasValue)
                {
                    string ret;
                    // Zero, negative or NaN percentages compare false here and produce the "no
                    // rating evaluation" text instead of the formatted percentage.
                    if (Result > 0)
                    {
                        ret = $"{Constants.FormelBeginn} {calculationFormula}";

                        var w = percentConverter.Convert(Result, typeof(string), "", CultureInfo.CurrentCulture);


                        ret = $"{ret} {Constants.Ratingevaluierung} {w}";



                        ret = $"{ret}{Constants.FormelEnde}";


                        // The stored result is appended only when a PD value exists for this
                        // statement and its string is not blank.
                        var resultString = this.GetCalculcatedValueByType((int)Enums.CalculatedValueType.PD)?.ValueString;


                        if (!string.IsNullOrWhiteSpace(resultString))
                        {
                            ret = $"{ret} {Constants.Ergebnis} {resultString}.";

                            // The stored string is parsed back through the same percent converter
                            // so both sides compare as doubles. The cast throws if ConvertBack
                            // does not return a double.
                            var result = (double)percentConverter.ConvertBack(resultString, typeof(double), "", CultureInfo.CurrentCulture);

                            // The three checks share one condition. When the stored result is at
                            // least the rating percentage, they splice extra sentences and a
                            // period between the fixed situation texts.
                            if (result >= Result)
                            {
                                ret = $"{ret} {Constants.MitESituation2}";
                            }

                            ret = $"{ret} {Constants.MitESituation3}";
                            if (result >= Result)
                            {
                                ret = $"{ret}. ";
                            }
                            ret = $"{ret}{Constants.MitESituation}";
                            if (result >= Result)
                            {
                                ret = $"{ret} {Constants.MitESituation1}";
                            }
                        }
                    }
                    else
                    {
                        ret = $"{Constants.FormelBeginn} {calculationFormula}";

                        ret = $"{ret} {Constants.KeineRatingEvaluierung} ";

                        ret = $"{ret}{Constants.KeineWahrscheinlichkeit}";

                        ret = $"{ret}{Constants.FormelEnde}";
                    }
                    return ret;
                }
            }
            return null;
        }

        public CalculatedValue GetCalculcatedValueByType(int calculatedValue)
        {
            // A new connection is opened per call and disposed before returning. The entity is
            // returned detached.
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                return db.CalculatedValues
                    .Where(cv => cv.JahresabschlussId == this.WpDocument.JahresabschlussId && cv.ValueType == calculatedValue).FirstOrDefault();
            }
        }

        protected static bool AllRatingsEvaluated(UIElement element)
        {
            var borders = element.FindLogicalChildren<Border>().Where(b => b.Name.StartsWith("border")).ToList();
            int counter = 0;
            foreach (var b in borders)
            {
                var checkbox = b.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(c => c.IsSelected);
                if (checkbox != null)
                {
                    counter++;
                }
            }
            // True when no matching borders exist. Each border counts once, however many of its
            // boxes are selected.
            return borders.Count == counter;
        }

        public void StartThreadedAction(Action action)
        {
            var starter = new System.Threading.ThreadStart(() =>
            {
                action();
            });
            // The thread is neither tracked nor joined. An exception thrown by the action is not
            // caught here.
            System.Threading.Thread t = new System.Threading.Thread(starter);
            t.Start();
        }
    }
}
