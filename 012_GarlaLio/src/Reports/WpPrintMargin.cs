/*
 * Holds four page margins in inches, which only this class can set once it has been built, with
 * value equality and a comma-separated text form that Parse reads back in the same Left, Top,
 * Right, Bottom order. ToLandscape and GetEOPdfOutputArea turn the margins into a rotated margin
 * set or an output rectangle. Parse returns an instance with every side at -1 instead of null when
 * the text is empty or does not have four parts, so callers must check for that value.
 */
using System;
using System.Drawing;
using System.Linq;

namespace GarlaLio.Reports
{
    /// <summary>
    /// 打印纸张的页边距（单位：inch）对象
    /// </summary>
    public partial class WpPrintMargin
    {
        /// <summary>
        /// 初始化一个WpPrintMargin类的新实例
        /// </summary>
        public WpPrintMargin(float left, float top, float right, float bottom)
        {
            // No range check is made, so negative values are accepted; Parse relies on this for
            // its all -1 fallback.
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }

        private float left;
        /// <summary>
        /// 左边界值
        /// </summary>
        public float Left
        {
            get { return left; }
            private set { left = value; }
        }

        private float top;
        /// <summary>
        /// 上边界值
        /// </summary>
        public float Top
        {
            get { return top; }
            private set { top = value; }
        }

        private float right;
        /// <summary>
        /// 右边界值
        /// </summary>
        public float Right
        {
            get { return right; }
            private set { right = value; }
        }

        private float bottom;
        /// <summary>
        /// 下边界值
        /// </summary>
        public float Bottom
        {
            get { return bottom; }
            private set { bottom = value; }
        }

        /// <summary>
        /// 判断当前的WpPrintMargin实例是否与目标实例相等
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;
            var other = obj as WpPrintMargin;
            // Sides are compared with float ==, so 0.0 equals -0.0, but a side holding NaN makes
            // an instance equal only to itself through the check above.
            if (other != null && (this.Left == other.Left
                                    && this.Right == other.Right
                                    && this.Top == other.Top
                                    && this.Bottom == other.Bottom))
                return true;
            return false;
        }

        /// <summary>
        /// 获取哈希码
        /// </summary>
        public override int GetHashCode()
        {
            // Equal margins give equal sums and so equal hashes, for example 1,1,1,1 gives
            // 1+17+19+23 = 60. Different margins can still collide, such as Left 17 with Right 0
            // against Left 0 with Right 1.
            float hashValue = this.Left + 17 * this.Right + 19 * this.Top + 23 * this.Bottom;
            return hashValue.GetHashCode();
        }

        /// <summary>
        /// 获取一个格式化表示字符串
        /// </summary>
        public override string ToString()
        {
            return this.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 获取一个格式化表示字符串
        /// </summary>
        public string ToString(IFormatProvider formatProvider)
        {
            // The order Left, Top, Right, Bottom matches the constructor arguments used in Parse,
            // so 0.5,1,0.5,1 reads back as the same margins. A culture whose decimal separator is
            // a comma adds extra commas, and Parse would then split the text into more than four
            // parts.
            string[] strValues = new string[7];
            strValues[0] = this.Left.ToString(formatProvider);
            strValues[1] = ",";
            strValues[2] = this.Top.ToString(formatProvider);
            strValues[3] = ",";
            strValues[4] = this.Right.ToString(formatProvider);
            strValues[5] = ",";
            strValues[6] = this.Bottom.ToString(formatProvider);

            return string.Concat(strValues);
        }

        /// <summary>
        /// 解析目标字符串为WpPrintMargin实例
        /// </summary>
        public static WpPrintMargin Parse(string str)
        {
            return WpPrintMargin.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 解析目标字符串为WpPrintMargin实例
        /// </summary>
        public static WpPrintMargin Parse(string str, IFormatProvider formatProvider)
        {
            // This sentinel is returned for null, empty or wrongly counted input.
            var resultValue = new WpPrintMargin(-1.0f, -1.0f, -1.0f, -1.0f);

            if (!string.IsNullOrEmpty(str))
            {
                string[] checkValues = str.Split(new Char[] { ',' });
                if (checkValues.Length == 4)
                {
                        // Single.Parse throws on a part that is not a number, so malformed text
                        // with four parts does not fall back to the sentinel.
                        resultValue = new WpPrintMargin(Single.Parse(checkValues[0], formatProvider),
                                                    Single.Parse(checkValues[1], formatProvider),
                                                    Single.Parse(checkValues[2], formatProvider),
                                                    Single.Parse(checkValues[3], formatProvider));
                }
            }

            return resultValue;
        }

        /// <summary>
        /// 获取适用于横向打印的边距
        /// </summary>
        public WpPrintMargin ToLandscape()
        {
            // Turning the page a quarter moves each side one place on, the same way as
            // GetEOPdfOutputArea: the old Bottom becomes Left, Left becomes Top, Top becomes Right
            // and Right becomes Bottom.
            return new WpPrintMargin(this.Bottom, this.Left, this.Top, this.Right);
        }

        /// <summary>
        /// 获取在EO.Pdf设置的有效打印输出区尺寸
        /// </summary>
        public RectangleF GetEOPdfOutputArea(SizeF pageSize)
        {
            // Width and height come from the page's height and width. With an 8.5 x 11 page and
            // margins L1, T0.5, R1, B0.5 this gives x 0.5, y 1, width 10, height 6.5. Margins
            // wider than the page give a negative size.
            return new RectangleF(Convert.ToSingle(this.Bottom),
                                  Convert.ToSingle(this.Left),
                                  pageSize.Height - Convert.ToSingle(this.Bottom + this.Top),
                                  pageSize.Width - Convert.ToSingle(this.Left + this.Right));
        }

        /// <summary>
        /// 把厘米转换为英寸
        /// </summary>
        public static float CentimeterToInch(float centimeterValue)
        {
            // 2.54 cm times 0.3937 gives about 1 inch.
            return centimeterValue * 0.3937f;
        }

        /// <summary>
        /// 把英寸转换为厘米
        /// </summary>
        public static float InchToCentimeter(float inchValue)
        {
            // Dividing by the same factor undoes CentimeterToInch, so 1 inch gives about 2.54 cm.
            return inchValue / 0.3937f;
        }
    }
}
