/*
 * Sorts Attachment items in a collection view into two named groups: attachments with no notes,
 * and attachments with notes.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using GarlaLio.Models.Entities;

namespace GarlaLio.Controls
{
    public class AttachmentGroupDescription : GroupDescription
    {
        private readonly string _pageLevelName;
        private readonly string _questionLevelName;

        public AttachmentGroupDescription(string pageLevelName, string questionLevelName)
        {
            _pageLevelName = pageLevelName;
            _questionLevelName = questionLevelName;
            // Predefining both names makes the view create these groups in this order, even while
            // they are empty.
            GroupNames.Add(PageLevelName);
            GroupNames.Add(QuestionLevelName);
        }

        private string PageLevelName
        {
            get { return _pageLevelName; }
        }

        private string QuestionLevelName
        {
            get { return _questionLevelName; }
        }

        public override object GroupNameFromItem(object item, int level, CultureInfo culture)
        {
            var att = item as Attachment;
            // Non-attachments and attachments without a FileKey get an empty name, which puts them
            // outside both named groups.
            if (att == null || !att.FileKey.HasValue) return string.Empty;

            if (String.IsNullOrEmpty(att.Notes))
            {
                return PageLevelName;
            }
            return QuestionLevelName;
        }
    }
}
