/*
 * Reads a page's measurement text boxes into arrays of lengths, widths and depths, plus a parallel
 * extended set, and turns them into a size class. CalculateSizeClass first fills all six arrays
 * through ParseOrZero, then derives a selected position from the checked height box. If either of
 * two fifth-group boxes is checked, one main position goes straight to DetermineSizeClass.
 * Otherwise a text is built from one character per classified position, with extended positions
 * first when enabled, and that text is handed to ComputeSize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Interface;

namespace GarlaLio.Documents
{
    public partial class GroessenKlassePage : WpBasicPage
    {
        /// <summary>
        /// Every text box is read on each call, even on the path that uses only one position of the
        /// main arrays, so a blank or malformed box never stops the calculation; it simply yields
        /// the ParseOrZero fallback.
        /// </summary>
        private GroessenKlasse CalculateSizeClass()
        {
            // Array sizes and slot positions come from embedded data; each array receives three
            // boxes, so each size must exceed every slot index written into it or the assignment
            // throws IndexOutOfRangeException.
            var lengthValues = new double[Holders.EmbeddedData.ReadInt32(59124)];
            lengthValues[Holders.EmbeddedData.ReadInt32(59128)] = ParseOrZero(FirstGroupFirstBox.Text);
            lengthValues[Holders.EmbeddedData.ReadInt32(59132)] = ParseOrZero(FirstGroupSecondBox.Text);
            lengthValues[Holders.EmbeddedData.ReadInt32(59136)] = ParseOrZero(FirstGroupThirdBox.Text);
            double[] lengths = lengthValues;
            var widthValues = new double[Holders.EmbeddedData.ReadInt32(59140)];
            widthValues[Holders.EmbeddedData.ReadInt32(59144)] = ParseOrZero(DepthStartTextBox.Text);
            widthValues[Holders.EmbeddedData.ReadInt32(59148)] = ParseOrZero(SecondGroupSecondBox.Text);
            widthValues[Holders.EmbeddedData.ReadInt32(59152)] = ParseOrZero(SecondGroupThirdBox.Text);
            double[] widths = widthValues;
            var depthValues = new double[Holders.EmbeddedData.ReadInt32(59156)];
            depthValues[Holders.EmbeddedData.ReadInt32(59160)] = ParseOrZero(DepthMaxTextBox.Text);
            depthValues[Holders.EmbeddedData.ReadInt32(59164)] = ParseOrZero(DepthMinTextBox.Text);
            depthValues[Holders.EmbeddedData.ReadInt32(59168)] = ParseOrZero(DepthEndTextBox.Text);
            double[] depths = depthValues;
            var extendedLengthValues = new double[Holders.EmbeddedData.ReadInt32(59172)];
            extendedLengthValues[Holders.EmbeddedData.ReadInt32(59176)] = ParseOrZero(FourthGroupFirstBox.Text);
            extendedLengthValues[Holders.EmbeddedData.ReadInt32(59180)] = ParseOrZero(FourthGroupSecondBox.Text);
            extendedLengthValues[Holders.EmbeddedData.ReadInt32(59184)] = ParseOrZero(FourthGroupThirdBox.Text);
            double[] extendedLengths = extendedLengthValues;
            var extendedWidthValues = new double[Holders.EmbeddedData.ReadInt32(59188)];
            extendedWidthValues[Holders.EmbeddedData.ReadInt32(59192)] = ParseOrZero(EleventhThirdTextBox.Text);
            extendedWidthValues[Holders.EmbeddedData.ReadInt32(59196)] = ParseOrZero(EleventhSecondTextBox.Text);
            extendedWidthValues[Holders.EmbeddedData.ReadInt32(59200)] = ParseOrZero(EleventhFirstTextBox.Text);
            double[] extendedWidths = extendedWidthValues;
            var extendedDepthValues = new double[Holders.EmbeddedData.ReadInt32(59204)];
            extendedDepthValues[Holders.EmbeddedData.ReadInt32(59208)] = ParseOrZero(PrimaryDepthMinTextBox.Text);
            extendedDepthValues[Holders.EmbeddedData.ReadInt32(59212)] = ParseOrZero(SecondaryDepthMinTextBox.Text);
            extendedDepthValues[Holders.EmbeddedData.ReadInt32(59216)] = ParseOrZero(SixthGroupThirdBox.Text);
            double[] extendedDepths = extendedDepthValues;
            // Default selected position, kept when no height box is checked or when its tag does
            // not parse as an integer.
            int selectedIndex = Holders.EmbeddedData.ReadInt32(59220);
            SynRadioCheckBox selectedBox = HeightCheckBoxes.FirstOrDefault(checkBox => checkBox.IsChecked==true);
            if(selectedBox != null)
            {
                // The tag becomes text and a pooled marker substring is stripped so the rest can
                // parse as a level; a null tag becomes an empty string and fails the parse.
                var tagText = Convert.ToString(selectedBox.Tag).Replace(Holders.StringPool.ReadPackedString(248502), "");
                if(int.TryParse(tagText, out int level))
                {
                    // The level is subtracted from an embedded base value, so higher levels map to
                    // lower positions.
                    selectedIndex = Holders.EmbeddedData.ReadInt32(59224)-level;
                }
            }
            // With either fifth-group box checked, the extended arrays and the height selection
            // are ignored and only one entry of each main array is classified.
            if(FifthFirstCheckBox.IsChecked==true||FifthSecondCheckBox.IsChecked==true)
            {
                return DetermineSizeClass(lengths[Holders.EmbeddedData.ReadInt32(59228)], widths[Holders.EmbeddedData.ReadInt32(59232)], depths[Holders.EmbeddedData.ReadInt32(59236)]);
            }
            else
            {
                var sizeText = "";
                // Extended positions are appended before main ones, so they lead the text passed
                // to ComputeSize.
                if(ExtendedSizeCheckBox.IsChecked==true)
                {
                    // The bound is the main array's length, so the extended arrays are read up to
                    // that length too.
                    for(int i = Holders.EmbeddedData.ReadInt32(59240); i<lengths.Length; i += Holders.EmbeddedData.ReadInt32(59280))
                    {
                        // A position whose three extended values all fall below their thresholds
                        // adds no character.
                        if(extendedLengths[i]<Holders.EmbeddedData.ReadDouble(59244)&&extendedWidths[i]<Holders.EmbeddedData.ReadDouble(59252)&&extendedDepths[i]<Holders.EmbeddedData.ReadDouble(59260))
                        {
                            sizeText += "";
                            continue;
                        }
                        GroessenKlasse sizeClass = DetermineSizeClass(extendedLengths[i], extendedWidths[i], extendedDepths[i]);
                        // One character of the class's text form stands for the whole class at
                        // this position.
                        var classChar = sizeClass.ToString()[Holders.EmbeddedData.ReadInt32(59268)];
                        if(i == selectedIndex)
                        {
                            // At the selected position, trailing characters are removed from the
                            // text built so far, and the class character is then appended here and
                            // again below, so that position appears twice.
                            sizeText = sizeText.Remove(sizeText.Length-Holders.EmbeddedData.ReadInt32(59272), Holders.EmbeddedData.ReadInt32(59276));
                            sizeText += classChar.ToString();
                        }
                        sizeText += classChar.ToString();
                    }
                }
                for(int i = Holders.EmbeddedData.ReadInt32(59284); i<lengths.Length; i += Holders.EmbeddedData.ReadInt32(59328))
                {
                    // Main positions below all thresholds are skipped only when the extended set
                    // is in use; otherwise they are still classified and contribute a character.
                    if(lengths[i]<Holders.EmbeddedData.ReadDouble(59288)&&widths[i]<Holders.EmbeddedData.ReadDouble(59296)&&depths[i]<Holders.EmbeddedData.ReadDouble(59304))
                    {
                        if(ExtendedSizeCheckBox.IsChecked==true)
                        {
                            sizeText += "";
                            continue;
                        }
                    }
                    GroessenKlasse sizeClass = DetermineSizeClass(lengths[i], widths[i], depths[i]);
                    var classChar = sizeClass.ToString()[Holders.EmbeddedData.ReadInt32(59312)];
                    // The main loop compares against the selected position shifted by an embedded
                    // offset, so one selection can point into either the extended or the main
                    // range.
                    if(i == selectedIndex-Holders.EmbeddedData.ReadInt32(59316))
                    {
                        sizeText = sizeText.Remove(sizeText.Length-Holders.EmbeddedData.ReadInt32(59320), Holders.EmbeddedData.ReadInt32(59324));
                        sizeText += classChar.ToString();
                    }
                    sizeText += classChar.ToString();
                }
                // On this path the combined text, not any single class, decides the result.
                return ComputeSize(sizeText);
            }
        }

        /// <summary>
        /// Returns an embedded fallback value for null, blank or non-numeric text instead of
        /// throwing.
        /// </summary>
        private double ParseOrZero(string text)
        {
            double value = Holders.EmbeddedData.ReadDouble(59332);
            if(string.IsNullOrWhiteSpace(text))
            {
                return value;
            }
            try
            {
                // double.Parse follows the current culture, so the expected decimal separator
                // depends on the user's settings; a FormatException leaves the fallback in place.
                value = double.Parse(text);
            }
            catch(FormatException)
            { 
            }
            return value;
        }
    }
}
