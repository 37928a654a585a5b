/*
 * Draws a bar control as two equal bars separated at the midpoint of one axis, and persists its
 * three properties to XML. IsVertical picks the axis: true splits the height into an upper and a
 * lower bar, false splits the width into a left and a right bar. Each bar is filled with the bar
 * image, stretched to fit, or with a green-yellow-red gradient, and then framed in borderColor.
 * The image is reloaded for each bar on every Draw, and UpdateOutline gives the full box as the
 * hit-test area.
 */
using System;
using System.Drawing;
using System.Xml;

namespace A
{
    /// <summary>
    /// 百分比封装类
    /// </summary>
    public class mProgressBar:ControlObject
    {
        /// <summary>
        /// Path of the fill image. An empty string selects the gradient fill instead.
        /// </summary>
        private string barImage;
        private Color borderColor;
        /// <summary>
        /// Starts true, even though the default 200 by 40 box is wider than it is tall, so a new
        /// control shows two thin bars stacked one above the other.
        /// </summary>
        private bool isVertical;

        public mProgressBar()
            : base(YF.HZ, StringTable.Get(662))
        {
            #region 为控件设置默认值

            this.Position.X = 20;
            this.Position.Y = 50;
            base.Width = 200;
            base.Height = 40;

            isVertical = true;

            #endregion

            barImage = String.Empty;
            borderColor = Color.Gray;
        }

        /// <summary>
        /// 进度条图片
        /// </summary>
        public string BarImage
        {
            get { return barImage; }
            set { barImage = value; }
        }

        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color BorderColor
        {
            get { return this.borderColor; }
            set { this.borderColor = value; }
        }

        /// <summary>
        /// 变化方向是否垂直
        /// </summary>
        public bool IsVertical
        {
            get { return this.isVertical; }
            set { this.isVertical = value; }
        }

        /// <summary>
        /// 绘图
        /// </summary>
        /// <param name="g">Graphics对象</param>
        /// <param name="offset">偏移</param>
        public override void Draw(Graphics g, Point offset)
        {
            int X = offset.X + this.Position.X;
            int Y = offset.Y + this.Position.Y;
            // Length of the axis that is split into two bars: Height when vertical, Width
            // otherwise.
            int height = 0;

            if (this.isVertical)
            {
                height = base.Height;
            }
            else
            {
                height = base.Width;
            }
            // Each bar keeps 2 pixels at the outer end and 2 pixels on its side of the midpoint.
            // For example, a vertical length of 40 gives middle 20, a first bar from 2 to 18 and a
            // second bar from 22 to 38, 16 pixels each.
            int middle = height / 2;
            //绘制第一条
            int beginX = 2;
            int endX = middle - 2;
            //绘制第二条
            int secondBeginX = middle + 2;
            int secondEndX = height - 2;

            if (this.isVertical)
            {
                // Across the split axis, each bar is inset 3 pixels on both sides. With the
                // default width of 200, the upper bar is 194 wide and 16 tall, measured from the
                // control's top-left corner.
                Rectangle rect = new Rectangle(3 + X, beginX + Y, base.Width - 6, endX - beginX);

                //有图片
                if (this.barImage != string.Empty)
                {
                    Image image = null;
                    if (System.IO.File.Exists(this.barImage))
                    {
                        image = new Bitmap(this.barImage);
                    }
                    else if (model != null)
                    {
                        image = new System.Drawing.Bitmap(model.OpenRead(this.barImage));
                    }
                    if (image != null)
                    {
                        // The image is stretched to the bar rectangle whatever its own size.
                        g.DrawImage(image, rect);
                        image.Dispose();
                    }
                }
                else
                {
                    // Angle 0 makes the gradient run left to right across the bar. The blend's
                    // stops put green at the start, yellow at three quarters and red at the end.
                    // The two black colours given to the constructor are replaced by
                    // InterpolationColors.
                    System.Drawing.Drawing2D.LinearGradientBrush aBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, System.Drawing.Color.Black, System.Drawing.Color.Black, 0f);
                    System.Drawing.Drawing2D.ColorBlend myBlend = new System.Drawing.Drawing2D.ColorBlend(3);
                    myBlend.Positions = new float[3];
                    myBlend.Positions[0] = 0f;
                    myBlend.Positions[1] = 3f / 4f;
                    myBlend.Positions[2] = 1f;
                    myBlend.Colors = new Color[3];
                    myBlend.Colors[0] = System.Drawing.Color.Green;
                    myBlend.Colors[1] = System.Drawing.Color.Yellow;
                    myBlend.Colors[2] = System.Drawing.Color.Red;
                    aBrush.InterpolationColors = myBlend;
                    g.FillRectangle(aBrush, rect);
                    aBrush.Dispose();
                }

                // The frame is grown by 1 and moved 1 pixel up and left, so its one-pixel outline
                // surrounds the fill instead of covering its top and left edges.
                Rectangle rectBorder = rect;
                rectBorder.Width += 1;
                rectBorder.Height += 1;
                rectBorder.Offset(-1, -1);
                using (Pen borderPen = new Pen(borderColor)) g.DrawRectangle(borderPen, rectBorder);

                // Second bar: same cross-axis inset, starting 2 pixels past the midpoint and
                // ending 2 pixels before the far edge.
                Rectangle srect = new Rectangle(3 + X, secondBeginX + Y, base.Width - 6, secondEndX - secondBeginX);

                //有图片
                if (this.barImage != string.Empty)
                {
                    Image image = null;
                    if (System.IO.File.Exists(this.barImage))
                    {
                        image = new Bitmap(this.barImage);
                    }
                    else if (model != null)
                    {
                        image = new System.Drawing.Bitmap(model.OpenRead(this.barImage));
                    }
                    if (image != null)
                    {
                        g.DrawImage(image, srect);
                        image.Dispose();
                    }
                }
                else
                {
                    System.Drawing.Drawing2D.LinearGradientBrush aBrush = new System.Drawing.Drawing2D.LinearGradientBrush(srect, System.Drawing.Color.Black, System.Drawing.Color.Black, 0f);
                    System.Drawing.Drawing2D.ColorBlend myBlend = new System.Drawing.Drawing2D.ColorBlend(3);
                    myBlend.Positions = new float[3];
                    myBlend.Positions[0] = 0f;
                    myBlend.Positions[1] = 3f / 4f;
                    myBlend.Positions[2] = 1f;
                    myBlend.Colors = new Color[3];
                    myBlend.Colors[0] = System.Drawing.Color.Green;
                    myBlend.Colors[1] = System.Drawing.Color.Yellow;
                    myBlend.Colors[2] = System.Drawing.Color.Red;
                    aBrush.InterpolationColors = myBlend;
                    g.FillRectangle(aBrush, srect);
                    aBrush.Dispose();
                }

                Rectangle srectFrame = srect;
                srectFrame.Width += 1;
                srectFrame.Height += 1;
                srectFrame.Offset(-1, -1);
                using (Pen borderPen = new Pen(borderColor)) g.DrawRectangle(borderPen, srectFrame);
            }
            else
            {
                // Horizontal layout: the width is split instead. For example, Width 200 gives a
                // left bar from 2 to 98 and a right bar from 102 to 198, each Height-6 tall with a
                // 3-pixel inset top and bottom.
                Rectangle rect = new Rectangle(beginX + X, 3 + Y, endX - beginX, base.Height - 6);

                //有图片
                if (this.barImage != string.Empty)
                {
                    Image image = null;
                    if (System.IO.File.Exists(this.barImage))
                    {
                        image = new Bitmap(this.barImage);
                    }
                    else if (model != null)
                    {
                        image = new System.Drawing.Bitmap(model.OpenRead(this.barImage));
                    }
                    if (image != null)
                    {
                        g.DrawImage(image, rect);
                        image.Dispose();
                    }
                }
                else
                {
                    // Angle 270 turns the gradient to run along the vertical axis of each bar
                    // instead of across it, using the same three colour stops.
                    System.Drawing.Drawing2D.LinearGradientBrush aBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, System.Drawing.Color.Black, System.Drawing.Color.Black, 270);
                    System.Drawing.Drawing2D.ColorBlend myBlend = new System.Drawing.Drawing2D.ColorBlend(3);
                    myBlend.Positions = new float[3];
                    myBlend.Positions[0] = 0f;
                    myBlend.Positions[1] = 3f / 4f;
                    myBlend.Positions[2] = 1f;
                    myBlend.Colors = new Color[3];
                    myBlend.Colors[0] = System.Drawing.Color.Green;
                    myBlend.Colors[1] = System.Drawing.Color.Yellow;
                    myBlend.Colors[2] = System.Drawing.Color.Red;
                    aBrush.InterpolationColors = myBlend;
                    g.FillRectangle(aBrush, rect);
                    aBrush.Dispose();
                }


                // Same one-pixel outward frame as in the vertical layout.
                Rectangle rectBorder = rect;
                rectBorder.Width += 1;
                rectBorder.Height += 1;
                rectBorder.Offset(-1, -1);
                using (Pen borderPen = new Pen(borderColor)) g.DrawRectangle(borderPen, rectBorder);

                // Right-hand bar, with the same vertical inset as the left one.
                Rectangle srect = new Rectangle(secondBeginX + X, 3 + Y, secondEndX - secondBeginX, base.Height - 6);

                //有图片
                if (this.barImage != string.Empty)
                {
                    Image image = null;
                    if (System.IO.File.Exists(this.barImage))
                    {
                        image = new Bitmap(this.barImage);
                    }
                    else if (model != null)
                    {
                        image = new System.Drawing.Bitmap(model.OpenRead(this.barImage));
                    }
                    if (image != null)
                    {
                        g.DrawImage(image, srect);
                        image.Dispose();
                    }
                }
                else
                {
                    System.Drawing.Drawing2D.LinearGradientBrush aBrush = new System.Drawing.Drawing2D.LinearGradientBrush(srect, System.Drawing.Color.Black, System.Drawing.Color.Black, 270);
                    System.Drawing.Drawing2D.ColorBlend myBlend = new System.Drawing.Drawing2D.ColorBlend(3);
                    myBlend.Positions = new float[3];
                    myBlend.Positions[0] = 0f;
                    myBlend.Positions[1] = 3f / 4f;
                    myBlend.Positions[2] = 1f;
                    myBlend.Colors = new Color[3];
                    myBlend.Colors[0] = System.Drawing.Color.Green;
                    myBlend.Colors[1] = System.Drawing.Color.Yellow;
                    myBlend.Colors[2] = System.Drawing.Color.Red;
                    aBrush.InterpolationColors = myBlend;
                    g.FillRectangle(aBrush, srect);
                    aBrush.Dispose();
                }

                Rectangle srectFrame = srect;
                srectFrame.Width += 1;
                srectFrame.Height += 1;
                srectFrame.Offset(-1, -1);
                using (Pen borderPen = new Pen(borderColor)) g.DrawRectangle(borderPen, srectFrame);
            }
        }

        /// <summary>
        /// 更新图形路径
        /// </summary>
        public override void UpdateOutline()
        {
            // A new path is built on every call. It is just the control's full rectangle at its
            // current position, whichever way the bars are split.
            base.outline = new System.Drawing.Drawing2D.GraphicsPath();

            int X = this.Position.X;
            int Y = this.Position.Y;

            //添加矩形路径  
            System.Drawing.RectangleF rt = new System.Drawing.RectangleF(0, 0, base.Width, base.Height);
            rt.Offset(X, Y);
            base.outline.AddRectangle(rt);
        }

        /// <summary>
        /// 设定中心点
        /// </summary>
        /// <param name="xInScreen">中心点的X</param>
        /// <param name="yInScreen">中心点的Y</param>
        public override void MoveTo(int xInScreen, int yInScreen)
        {
            // Same centring rule as the other controls: the point given becomes the centre,
            // shifted by ElementConstants.ElementOffset, and the outline is rebuilt afterwards.
            this.Position.X = xInScreen - base.Width / 2 + ElementConstants.ElementOffset;
            this.Position.Y = yInScreen - base.Height / 2 + ElementConstants.ElementOffset;

            this.UpdateOutline();
        }

        /// <summary>
        /// 在指定XML文档的内部 XML 集上附加指定元素的内部 XML
        /// </summary>
        /// <param name="doc">XML文档</param>
        /// <param name="node">XML节点</param>
        public override void Save(XmlDocument doc, System.Xml.XmlNode node, SaveReport report)
        {
            base.Save(doc, node, report);

            // The base class writes first. The image path is passed along with the report, while
            // the colour and the flag are written without it.
            XmlHelper.Write(doc, node, StringTable.Get(2546), this.BarImage, report);
            XmlHelper.Write(doc, node, StringTable.Get(2561), this.BorderColor);
            XmlHelper.Write(doc, node, StringTable.Get(1629), this.IsVertical);
        }

        /// <summary>
        /// 从指定XML节点中读取属性
        /// </summary>
        /// <param name="node">XML节点</param>
        public override void Load(System.Xml.XmlNode node, ResourceArchive archive)
        {
            base.Load(node, archive);

            // Archive overload: the base class reads through the archive, and ReadProperties gets
            // an empty directory.
            ReadProperties(node, string.Empty);
        }

        public override void Load(System.Xml.XmlNode node, string directory)
        {
            base.Load(node, directory);

            // Directory overload: the same directory is used for the base load and for resolving
            // BarImage.
            ReadProperties(node, directory);
        }

        /// <summary>
        /// 从指定XML节点中读取属性
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <param name="directory">目录</param>
        private void ReadProperties(System.Xml.XmlNode node, string directory)
        {
            // Only BarImage is resolved through the directory. The other two values are read
            // directly.
            this.BarImage = XmlHelper.ReadPath(node, StringTable.Get(2546), directory);
            this.BorderColor = XmlHelper.ReadColor(node, StringTable.Get(2561));
            // The flag is read as text and parsed with bool.Parse, which accepts only "True" or
            // "False" (case-insensitive, surrounding whitespace allowed). A null value throws
            // ArgumentNullException, and any other text throws FormatException, so the key has to
            // be present.
            string value = XmlHelper.Read(node, StringTable.Get(1629)) as string;
            this.IsVertical = bool.Parse(value);
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns>克隆得到的AX对象</returns>
        public override BaseOleObject Clone()
        {
            // The copy starts from the constructor defaults, the base class copies its shared
            // state, and then the three fields specific to this control are overwritten.
            mProgressBar returnProgressBar = new mProgressBar();
            base.CopyTo(returnProgressBar);

            returnProgressBar.BarImage = this.barImage;
            returnProgressBar.BorderColor = this.borderColor;
            returnProgressBar.IsVertical = this.isVertical;

            return returnProgressBar;
        }
    }
}
