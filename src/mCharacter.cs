/*
 * Draws a rectangular character card and persists its settings as XML. The card has a background
 * image or colour, an optional mask image, three rows of text over a translucent band, and a side
 * column built from stacked images. UpdateOutline rebuilds the hit-test rectangle and also
 * recomputes columnWidth from the image widths. Draw reads columnWidth to place the column, the
 * mask and the band, so the layout only matches the current images after UpdateOutline has run;
 * MoveTo calls it for that reason. Every image is loaded from disk or through model.OpenRead on
 * each Draw and disposed right after drawing.
 */
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;



namespace A
{
    /// <summary>
    /// 图形(单图片)
    /// </summary>
    public class mCharacter : ControlObject
    {
        /// <summary>
        /// Side column width in pixels. UpdateOutline recalculates it from the model and bar
        /// images, and Draw uses it to place the column, the mask and the type band. It stays 0
        /// until UpdateOutline has run at least once.
        /// </summary>
        private Color backgroundColor;
        /// <summary>
        /// Path of the background image. An empty string makes Draw fill the card with
        /// backgroundColor instead.
        /// </summary>
        private string backgroundImage;
        /// <summary>
        /// Path of an image drawn at its own size in the bottom-right corner of the card, just left
        /// of the side column.
        /// </summary>
        private string maskImage;
        private Font nameFont;
        private Font typeFont;
        private Color nameColor;
        private Color typeColor;
        private Color typeBackColor;
        private string typeText;
        private string nameText;
        private string skill1;
        private string skill2;
        private string headModel3D;
        private string bodyModel3D;
        private string lowerModel3D;
        private string sideModel3D;
        /// <summary>
        /// Extra horizontal indent, in pixels, that Draw applies to the second and third text rows
        /// but not to the first.
        /// </summary>
        private int modeSize;
        private string headModel;
        private string bodyModel;
        private string sideModel;
        private string lowerModel;
        private string role1;
        private string role2;
        /// <summary>
        /// Middle piece of the side column. Its being non-empty decides whether Draw tries the
        /// three-piece column or the green stripe. The top and bottom pieces below only matter when
        /// this is set.
        /// </summary>
        private string columnImage;
        private string columnTopImage;
        private string columnBottomImage;
        /// <summary>
        /// Image drawn in three slices along the column: a fixed 6-pixel top cap, a fixed 6-pixel
        /// bottom cap, and a middle that is stretched between the head and lower models.
        /// </summary>
        private string purpleBarImage;
        private string borderImage;
        private string borderColor;
        private int columnWidth;

        /// <summary>
        /// Defaults: the card sits at 50,50 in a 200 by 300 box. It has a white background, 9 pt
        /// fonts in the default system font family, and a translucent blue type band with alpha
        /// 100. Every image or model path starts as an empty string, which Draw and UpdateOutline
        /// read as "no image".
        /// </summary>
        public mCharacter()
            : base(YF.SZ, StringTable.Get(662))
        {
            this.Position.X = 50;
            this.Position.Y = 50;
            base.Width = 200;
            base.Height = 300;
            this.columnWidth = 0;

            backgroundColor = Color.White;
            backgroundImage = string.Empty;
            maskImage = string.Empty;
            nameFont = new Font(SystemFonts.DefaultFont.FontFamily,9);
            nameColor = Color.Black;
            typeFont = new Font(SystemFonts.DefaultFont.FontFamily, 9);
            typeColor = Color.Black;
            typeBackColor = Color.FromArgb(100, 100, 200, 255);
            typeText = string.Empty;
            nameText = string.Empty;
            skill1 = string.Empty;
            skill2 = string.Empty;
            headModel3D = string.Empty;
            bodyModel3D = string.Empty;
            lowerModel3D = string.Empty;
            sideModel3D = string.Empty;
            // With the 5-pixel inset Draw uses, rows two and three start 15 pixels from the card's
            // left edge by default.
            modeSize = 10;
            headModel = string.Empty;
            bodyModel = string.Empty;
            sideModel = string.Empty;
            lowerModel = string.Empty;
            role2 = string.Empty;
            role1 = string.Empty;
            purpleBarImage = string.Empty;
            borderImage = string.Empty;
            borderColor = string.Empty;
            columnImage = string.Empty;
            columnTopImage = string.Empty;
            columnBottomImage = string.Empty;
        }

        #region 属性
        /// <summary>
        /// 背景颜色
        /// </summary>
        public Color BackgroundColor
        {
            get { return this.backgroundColor; }
            set { this.backgroundColor = value; }
        }

        /// <summary>
        /// 背景图片
        /// </summary>
        public string BackgroundImage
        {
            get { return this.backgroundImage; }
            set { this.backgroundImage = value; }
        }
        /// <summary>
        /// 蒙版图片
        /// </summary>
        public string MaskImage
        {
            get { return this.maskImage; }
            set { this.maskImage = value; }
        }

        /// <summary>
        /// 名称字体
        /// </summary>
        public Font NameFont
        {
            get { return this.nameFont; }
            set { this.nameFont = value; }
        }
        /// <summary>
        /// 类型字体
        /// </summary>
        public Font TypeFont
        {
            get { return this.typeFont; }
            set { this.typeFont = value; }
        }

        /// <summary>
        /// 名称字颜色
        /// </summary>
        public Color NameColor
        {
            get { return this.nameColor; }
            set { this.nameColor = value; }
        }

        /// <summary>
        /// 类型字颜色
        /// </summary>
        public Color TypeColor
        {
            get { return this.typeColor; }
            set { this.typeColor = value; }
        }

        /// <summary>
        /// 类型框背景色
        /// </summary>
        public Color TypeBackColor
        {
            get { return this.typeBackColor; }
            set { this.typeBackColor = value; }
        }


        /// <summary>
        /// 类型文字
        /// </summary>
        public string TypeText
        {
            get { return this.typeText; }
            set { this.typeText = value; }
        }

        /// <summary>
        /// 名称文字
        /// </summary>
        public string NameText
        {
            get { return this.nameText; }
            set { this.nameText = value; }
        }

        /// <summary>
        /// 技能1
        /// </summary>
        public string Skill1
        {
            get { return this.skill1; }
            set { this.skill1 = value; }
        }
        /// <summary>
        /// 技能2
        /// </summary>
        public string Skill2
        {
            get { return this.skill2; }
            set { this.skill2 = value; }
        }

        /// <summary>
        /// 3D头顶模型
        /// </summary>
        public string HeadModel3D
        {
            get { return this.headModel3D; }
            set 
            {
                // A null value is ignored, so a missing or non-string value from ReadProperties
                // keeps the previous path. Most other string setters here store null as given.
                if (value != null)
                {
                    this.headModel3D = value;
                }
            }
        }

        /// <summary>
        /// 3D身体模型
        /// </summary>
        public string BodyModel3D
        {
            get { return this.bodyModel3D; }
            set 
            {
                // Same null guard as HeadModel3D: null leaves the stored path unchanged.
                if (value != null)
                {
                    this.bodyModel3D = value;
                }
            }
        }

        /// <summary>
        /// 3D下部模型
        /// </summary>
        public string LowerModel3D
        {
            get { return this.lowerModel3D; }
            // No null guard here, unlike the head and body 3D paths, so null is stored as given.
            set { this.lowerModel3D = value; }
        }

        /// <summary>
        /// 3D左右模型
        /// </summary>
        public string SideModel3D
        {
            get { return this.sideModel3D; }
            set { this.sideModel3D = value; }
        }

        /// <summary>
        /// 模式大小
        /// </summary>
        public int ModeSize
        {
            get { return this.modeSize; }
            set { this.modeSize = value; }
        }

        /// <summary>
        /// 头顶模型
        /// </summary>
        public string HeadModel
        {
            get { return this.headModel; }
            set { this.headModel = value; }
        }

        /// <summary>
        /// 身体模型
        /// </summary>
        public string BodyModel
        {
            get { return this.bodyModel; }
            set { this.bodyModel = value; }
        }

        /// <summary>
        /// 左右模型
        /// </summary>
        public string SideModel
        {
            get { return this.sideModel; }
            set { this.sideModel = value; }
        }

        /// <summary>
        /// 下部模型
        /// </summary>
        public string LowerModel
        {
            get { return this.lowerModel; }
            set { this.lowerModel = value; }
        }
        /// <summary>
        /// 角色1
        /// </summary>
        public string Role1
        {
            get { return this.role1; }
            set { this.role1 = value; }
        }
        /// <summary>
        /// 角色2
        /// </summary>
        public string Role2
        {
            get { return this.role2; }
            set { this.role2 = value; }
        }

        /// <summary>
        /// 竖条中部图片
        /// </summary>
        public string ColumnImage
        {
            get { return this.columnImage; }
            set { this.columnImage = value; }
        }

        /// <summary>
        /// 竖条顶部图片
        /// </summary>
        public string ColumnTopImage
        {
            get { return this.columnTopImage; }
            set { this.columnTopImage = value; }
        }

        /// <summary>
        /// 竖条底部图片
        /// </summary>
        public string ColumnBottomImage
        {
            get { return this.columnBottomImage; }
            set { this.columnBottomImage = value; }
        }
        /// <summary>
        /// 紫条图片
        /// </summary>
        public string PurpleBarImage
        {
            get { return this.purpleBarImage; }
            set { this.purpleBarImage = value; }
        }
        /// <summary>
        /// 边框图片
        /// </summary>
        public string BorderImage
        {
            get { return this.borderImage; }
            set { this.borderImage = value; }
        }

        /// <summary>
        /// 边框颜色
        /// </summary>
        public string BorderColor
        {
            get { return this.borderColor; }
            set { this.borderColor = value; }
        }
        #endregion

        /// <summary>
        /// 绘图
        /// </summary>
        /// <param name="g">Graphics对象</param>
        /// <param name="offset">偏移</param>
        public override void Draw(Graphics g, Point offset)
        {
            // Absolute top-left corner of the card: the caller's offset plus the stored position.
            // Every later coordinate in Draw is relative to X and Y.
            int X = offset.X + this.Position.X;
            int Y = offset.Y + this.Position.Y;

            #region 绘制背景
            //有图
            if (this.backgroundImage != string.Empty)
            {
                Image backImage = null;
                // Each image is resolved the same way: a path that exists on disk is loaded
                // directly, otherwise it goes through model.OpenRead. If the model is null, the
                // image stays null and is silently not drawn.
                if (System.IO.File.Exists(this.backgroundImage))
                {
                    backImage = new Bitmap(this.backgroundImage);
                }
                else if (model != null)
                {
                    backImage = new System.Drawing.Bitmap(model.OpenRead(this.backgroundImage));
                }
                if (backImage != null)
                {
                    // The background image is scaled to fill the whole card, whatever its own
                    // size.
                    g.DrawImage(backImage, X, Y, base.Width, base.Height);
                    backImage.Dispose();
                }
            }
            else
            {
                // Without a background image, the card is filled with the plain background colour.
                SolidBrush backBrush = new SolidBrush(this.backgroundColor);
                g.FillRectangle(backBrush, X, Y, base.Width, base.Height);
                backBrush.Dispose();
            }
            //蒙版
            if (this.maskImage != string.Empty)
            {
                Image mask = null;
                if (System.IO.File.Exists(this.maskImage))
                {
                    mask = new Bitmap(this.maskImage);
                }
                else if (model != null)
                {
                    mask = new System.Drawing.Bitmap(model.OpenRead(this.maskImage));
                }
                if (mask != null)
                {
                    // The mask keeps its own size and is anchored to the bottom-right corner,
                    // pushed left by the column. For example, with X=50, Width=200, a
                    // 40-pixel-wide mask and columnWidth 16, its left edge is 50+200-40-16 = 194.
                    g.DrawImage(mask, X+base.Width-mask.Width-columnWidth, Y+base.Height-mask.Height, mask.Width, mask.Height);
                    mask.Dispose();
                }
            }
            #endregion

            #region 绘制文字
            SolidBrush nameBrush = new SolidBrush(this.nameColor);
            SolidBrush typeBrush = new SolidBrush(this.typeColor);

            // All text starts 5 pixels in from the card's top-left corner. x and y are relative
            // offsets that later rows advance.
            int x = 5;
            int y = 5;

            //名称
            g.DrawString(StringTable.Get(1755), this.nameFont, nameBrush, X + x, Y + y);
            // The indent is added after the first row is drawn, so only rows two and three are
            // shifted right by modeSize.
            x += this.modeSize;
            //大小
            SizeF sz = g.MeasureString(StringTable.Get(1755), this.nameFont);
            // The next row starts below the measured text height, truncated to an integer, plus a
            // 4-pixel gap. For example, a 14.6-pixel line moves y from 5 to 5+14+4 = 23.
            y += (int)sz.Height + 4;

            //等级
            g.DrawString(StringTable.Get(1774), this.typeFont, typeBrush, X + x, Y + y);
            // sz keeps this measurement after y is advanced, and the band below uses it as its
            // height.
            sz = g.MeasureString(StringTable.Get(1774), this.typeFont);
            y += (int)sz.Height + 4;

            //类型
            SolidBrush solidBrush = new SolidBrush(this.typeBackColor);
            // The band starts 2 pixels in from the left edge and stops 2 pixels short of the side
            // column. Its height comes from the previous typeFont measurement, not from the string
            // drawn on top of it.
            g.FillRectangle(solidBrush, 2 + X, y + Y, base.Width - 4-columnWidth, sz.Height);
            g.DrawString(StringTable.Get(1797), this.typeFont, typeBrush, X + x, Y + y);
            // All three brushes are disposed once the text is done, since each Draw call creates
            // new ones.
            nameBrush.Dispose();
            typeBrush.Dispose();
            solidBrush.Dispose();
            #endregion

            #region 绘制模型

            #region 竖条
            // Only the middle image gates this branch. The top and bottom images are then loaded
            // from their own paths, and any of them may fail to resolve.
            if (columnImage != string.Empty)
            {
                Image topImage = null;
                if (System.IO.File.Exists(columnTopImage))
                {
                    topImage = new Bitmap(columnTopImage);
                }
                else if (model != null)
                {
                    topImage = new Bitmap(model.OpenRead(columnTopImage));
                }

                Image bottomImage = null;
                if (System.IO.File.Exists(columnBottomImage))
                {
                    bottomImage = new Bitmap(this.columnBottomImage);
                }
                else if (model != null)
                {
                    bottomImage = new Bitmap(model.OpenRead(this.columnBottomImage));
                }

                Image middleImage = null;
                if (System.IO.File.Exists(columnImage))
                {
                    middleImage = new Bitmap(this.columnImage);
                }
                else if (model != null)
                {
                    middleImage = new Bitmap(model.OpenRead(this.columnImage));
                }
                // The column is drawn only when all three pieces loaded. If any is missing,
                // nothing is drawn here, not even the green fallback stripe.
                if (middleImage != null && topImage != null && bottomImage != null)
                {
                    // Horizontal position that centres the middle image on the column's centre
                    // line. The top and bottom pieces reuse it. For example, X=50, Width=200,
                    // columnWidth=16 and a 12-pixel middle give 50+200-8-6 = 236.
                    int icx = X + base.Width - columnWidth / 2 - middleImage.Width / 2;
                    g.DrawImage(topImage, icx, Y, topImage.Width, topImage.Height);

                    // The bottom piece is anchored to the card's bottom edge at its own height.
                    int icy = Y + base.Height - bottomImage.Height;
                    g.DrawImage(bottomImage, icx, icy, bottomImage.Width, bottomImage.Height);

                    int ihy = Y + topImage.Height;
                    // The middle piece is stretched vertically to fill the gap between top and
                    // bottom. For example, a 300-pixel card with 20-pixel caps gives a 260-pixel
                    // middle.
                    int yH = base.Height - topImage.Height - bottomImage.Height;
                    g.DrawImage(middleImage, icx, ihy, middleImage.Width, yH);
                }
                // Each image that did load is disposed, whether or not the column was drawn.
                if (topImage != null) topImage.Dispose();
                if (bottomImage != null) bottomImage.Dispose();
                if (middleImage != null) middleImage.Dispose();
            }
            //无图画
            else
            {
                // Fallback stripe covering the rightmost columnWidth pixels of the card. If
                // UpdateOutline has not run yet, columnWidth is 0 and the stripe has no width.
                g.FillRectangle(Brushes.Green, base.Width - columnWidth + X, Y, columnWidth, base.Height);
            }
            #endregion


            // Vertical limits for the purple bar. The head model pushes the top down, and the
            // lower model sets the bottom. Without the matching image, they stay at the card's top
            // and bottom edges.
            int pointTopHeight = 0;
            int pointDownHeight = base.Height;

            #region 头顶模型
            // The head model is drawn at its own size at the top of the card, centred on the
            // column's centre line.
            if (headModel != string.Empty)
            {
                Image img2 = null;
                if (System.IO.File.Exists(headModel))
                {
                    img2 = new Bitmap(this.headModel);
                }
                else if (model != null)
                {
                    img2 = new Bitmap(model.OpenRead(headModel));
                }
                if (img2 != null)
                {
                    int icx = X + base.Width - columnWidth / 2 - img2.Width / 2;
                    g.DrawImage(img2, icx, Y , img2.Width, img2.Height);
                    // The purple bar will start 2 pixels below the head image. For example, a
                    // 24-pixel-tall head sets the top limit to 26.
                    pointTopHeight = img2.Height + 2;
                    img2.Dispose();
                }
            }
            #endregion 
            #region 下部模型

            // The lower model is drawn at its own size against the card's bottom edge, centred on
            // the column.
            if (lowerModel != string.Empty)
            {
                Image img2 = null;
                if (System.IO.File.Exists(lowerModel))
                {
                    img2 = new Bitmap(this.lowerModel);
                }
                else if (model != null)
                {
                    img2 = new Bitmap(model.OpenRead(lowerModel));
                }
                if (img2 != null)
                {
                    int icx = X + base.Width - columnWidth / 2 - img2.Width / 2;
                    g.DrawImage(img2, icx, Y + base.Height - img2.Height, img2.Width, img2.Height);
                    // The purple bar will end 2 pixels above the lower image. For example, a
                    // 300-pixel card with a 30-pixel lower image sets the bottom limit to 268.
                    pointDownHeight = base.Height-img2.Height-2;
                    img2.Dispose();
                }
            }

            #endregion 

            #region 紫条
            if (purpleBarImage != string.Empty)
            {
                Image img2 = null;
                if (System.IO.File.Exists(purpleBarImage))
                {
                    img2 = new Bitmap(purpleBarImage);
                }
                else if (model != null)
                {
                    img2 = new Bitmap(model.OpenRead(purpleBarImage));
                }

                if (img2 != null)
                {
                    int icx = X + base.Width - columnWidth / 2 - img2.Width / 2;
                    // Source rectangle for the top cap: the first 6 pixel rows of the bar image,
                    // drawn unscaled at the top limit.
                    Rectangle rect = new Rectangle(0, 0, img2.Width, 6);
                    Rectangle d = new Rectangle(icx, Y + pointTopHeight, img2.Width, 6);
                    g.DrawImage(img2, d, rect, GraphicsUnit.Pixel);

                    // Bottom cap: the last 6 rows of the image, drawn so that they end exactly at
                    // the bottom limit.
                    rect = new Rectangle(0, img2.Height - 6, img2.Width, 6);
                    d = new Rectangle(icx, Y + pointDownHeight - rect.Height, img2.Width, 6);
                    g.DrawImage(img2, d, rect, GraphicsUnit.Pixel);

                    // Middle slice: the rows between the two caps, stretched to fill whatever
                    // space the caps leave.
                    rect = new Rectangle(0, 6, img2.Width, img2.Height - 12);
                    if (rect != Rectangle.Empty)
                    {
                        // Space left between the caps. For example, limits 26 and 268 leave
                        // 268-26-12 = 230 pixels for the stretched middle.
                        int icw = pointDownHeight - pointTopHeight - 12;
                        d = new Rectangle(icx, Y + pointTopHeight + 6, img2.Width, icw);
                        g.DrawImage(img2, d, rect, GraphicsUnit.Pixel);
                    }
                    img2.Dispose();
                }
            }
            #endregion 
            #endregion
        }

        /// <summary>
        /// 更新图形路径
        /// </summary>
        public override void UpdateOutline()
        {
            // A fresh path is created on every call, so the outline always reflects the current
            // position and size.
            base.outline = new GraphicsPath();

            int X = this.Position.X;
            int Y = this.Position.Y;

            // The rectangle is built at the origin and then moved to the control's position, so
            // the outline covers exactly the card's box.
            RectangleF rt = new RectangleF(0, 0, base.Width, base.Height);

            rt.Offset(X, Y);
            base.outline.AddRectangle(rt);

            // columnWidth is reset so that it only reflects the images that resolve now. It
            // becomes the widest of the head model, lower model, purple bar and column middle. The
            // column top and bottom images are not measured.
            columnWidth = 0;

            #region 头顶模型
            if (headModel != string.Empty)
            {
                //取得矩阵区域
                Image img2 = null;
                if (System.IO.File.Exists(headModel))
                {
                    img2 = new Bitmap(headModel);
                }
                else if (model != null)
                {
                    img2 = new Bitmap(model.OpenRead(headModel));
                }
                if (img2 != null)
                {
                    if (columnWidth < img2.Width)
                    {
                        columnWidth = img2.Width;
                    }
                    img2.Dispose();
                }
            }
            #endregion 
            #region 下部模型

            if (lowerModel != string.Empty)
            {
                //取得矩阵区域
                Image img2 = null;
                if (System.IO.File.Exists(this.lowerModel))
                {
                    img2 = new Bitmap(this.lowerModel);
                }
                else if (model != null)
                {
                    img2 = new Bitmap(model.OpenRead(this.lowerModel));
                }
                if (img2 != null)
                {
                    if (columnWidth < img2.Width)
                    {
                        columnWidth = img2.Width;
                    }
                    img2.Dispose();
                }
            }

            #endregion 
            #region 紫条

            if (purpleBarImage != string.Empty)
            {
                //取得矩阵区域
                Image img2 = null;
                if (System.IO.File.Exists(this.purpleBarImage))
                {
                    img2 = new Bitmap(this.purpleBarImage);
                }
                else if (model != null)
                {
                    img2 = new Bitmap(model.OpenRead(this.purpleBarImage));
                }
                if (img2 != null)
                {
                    if (columnWidth < img2.Width)
                    {
                        columnWidth = img2.Width;
                    }
                    img2.Dispose();
                }
            }

            #endregion 
            #region 竖条
            if (columnImage != string.Empty)
            {
                //取得矩阵区域
                Image img2 = null;
                if (System.IO.File.Exists(this.columnImage))
                {
                    img2 = new Bitmap(this.columnImage);
                }
                else if (model != null)
                {
                    img2 = new Bitmap(model.OpenRead(this.columnImage));
                }
                if (img2 != null)
                {
                    if (columnWidth < img2.Width)
                    {
                        columnWidth = img2.Width;
                    }
                    img2.Dispose();
                }

            }
            #endregion 

            // Final clamp. If no measured image resolved, the column defaults to 16 pixels, and it
            // never exceeds 32. A 40-pixel head image therefore gets a 32-pixel column. Draw still
            // centres it on that column, so it overhangs the card's right edge by 4 pixels.
            if (this.columnWidth == 0)
            {
                this.columnWidth = 16;
            }
            else if (this.columnWidth > 32)
            {
                this.columnWidth = 32;
            }

        }

        /// <summary>
        /// 设定中心点
        /// </summary>
        /// <param name="xInScreen">中心点的X</param>
        /// <param name="yInScreen">中心点的Y</param>
        public override void MoveTo(int xInScreen, int yInScreen)
        {
            // The arguments are treated as the desired centre, so half the size is subtracted and
            // ElementConstants.ElementOffset is added. For example, x=300 with Width 200 gives 200
            // plus that offset.
            this.Position.X = xInScreen - base.Width / 2 + ElementConstants.ElementOffset;
            this.Position.Y = yInScreen - base.Height / 2 + ElementConstants.ElementOffset;
            // Refreshes both the hit-test outline and columnWidth for the new position.
            this.UpdateOutline();
        }

        /// <summary>
        /// 在指定XML文档的内部 XML 集上附加指定元素的内部 XML
        /// </summary>
        /// <param name="doc">XML文档</param>
        /// <param name="node">XML节点</param>
        public override void Save(System.Xml.XmlDocument doc, System.Xml.XmlNode node, SaveReport report)
        {

            // The base class writes its part first. Each property is then written under its own
            // key from StringTable, and ReadProperties reads back the same keys. Colours and fonts
            // are written without the report, while the string values pass it along.
            base.Save(doc, node, report);
            XmlHelper.Write(doc, node, StringTable.Get(1093), this.BackgroundColor);
            XmlHelper.Write(doc, node, StringTable.Get(10), this.BackgroundImage, report);
            XmlHelper.Write(doc, node, StringTable.Get(1822), this.MaskImage, report);
            XmlHelper.Write(doc, node, StringTable.Get(1841), this.NameFont);
            XmlHelper.Write(doc, node, StringTable.Get(1862), this.NameColor);
            XmlHelper.Write(doc, node, StringTable.Get(1893), this.TypeFont);
            XmlHelper.Write(doc, node, StringTable.Get(1910), this.TypeColor);
            XmlHelper.Write(doc, node, StringTable.Get(1937), this.TypeBackColor);

            XmlHelper.Write(doc, node, StringTable.Get(1966), this.TypeText, report);
            XmlHelper.Write(doc, node, StringTable.Get(2003), this.NameText, report);
            XmlHelper.Write(doc, node, StringTable.Get(2042), this.Skill1, report);
            XmlHelper.Write(doc, node, StringTable.Get(2059), this.Skill2, report);
            XmlHelper.Write(doc, node, StringTable.Get(2094), this.HeadModel3D, report);
            XmlHelper.Write(doc, node, StringTable.Get(2113), this.BodyModel3D, report);
            XmlHelper.Write(doc, node, StringTable.Get(2150), this.LowerModel3D, report);
            XmlHelper.Write(doc, node, StringTable.Get(2171), this.SideModel3D, report);
            XmlHelper.Write(doc, node, StringTable.Get(2210), this.HeadModel, report);
            XmlHelper.Write(doc, node, StringTable.Get(2225), this.SideModel, report);
            XmlHelper.Write(doc, node, StringTable.Get(2250), this.BodyModel, report);
            XmlHelper.Write(doc, node, StringTable.Get(2283), this.LowerModel, report);
            XmlHelper.Write(doc, node, StringTable.Get(2302), this.Role2, report);
            XmlHelper.Write(doc, node, StringTable.Get(2331), this.Role1, report);
            XmlHelper.Write(doc, node, StringTable.Get(2368), this.PurpleBarImage, report);
            XmlHelper.Write(doc, node, StringTable.Get(2379), this.BorderColor, report);
            XmlHelper.Write(doc, node, StringTable.Get(2400), this.BorderImage, report);
            XmlHelper.Write(doc, node, StringTable.Get(2429), this.ColumnImage, report);
            XmlHelper.Write(doc, node, StringTable.Get(2462), this.ColumnTopImage, report);
            XmlHelper.Write(doc, node, StringTable.Get(2501), this.ColumnBottomImage, report);
        }

        /// <summary>
        /// 从指定XML节点中读取属性
        /// </summary>
        /// <param name="node">XML节点</param>
        public override void Load(System.Xml.XmlNode node, ResourceArchive archive)
        {
            // Both overloads read the same property set. Only the base call differs: this one
            // reads through an archive, and ReadProperties gets an empty directory.
            base.Load(node, archive);
            this.ReadProperties(node, string.Empty);
        }

        /// <summary>
        /// Directory-based overload: the base class loads from the directory, and the same
        /// directory is handed to ReadProperties.
        /// </summary>
        public override void Load(System.Xml.XmlNode node, string directory)
        {
            base.Load(node, directory);

            this.ReadProperties(node, directory);
        }

        /// <summary>
        /// 从指定XML节点中读取属性
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <param name="directory">目录</param>
        private void ReadProperties(System.Xml.XmlNode node, string directory)
        {
            // Values come back in the order Save wrote them. Each string uses "as string", so
            // anything that is not a string arrives as null. Only the HeadModel3D and BodyModel3D
            // setters filter null out.
            this.BackgroundColor = XmlHelper.ReadColor(node, StringTable.Get(1093));
            this.BackgroundImage =XmlHelper.Read(node, StringTable.Get(10)) as string;
            this.MaskImage =XmlHelper.Read(node, StringTable.Get(1822)) as string;
            this.NameFont = XmlHelper.ReadFont(node, StringTable.Get(1841));
            this.NameColor = XmlHelper.ReadColor(node, StringTable.Get(1862));
            this.TypeFont = XmlHelper.ReadFont(node, StringTable.Get(1893));
            this.TypeColor = XmlHelper.ReadColor(node, StringTable.Get(1910));
            this.TypeBackColor = XmlHelper.ReadColor(node, StringTable.Get(1937));

            this.TypeText = XmlHelper.Read(node, StringTable.Get(1966)) as string;
            this.NameText = XmlHelper.Read(node, StringTable.Get(2003)) as string;
            this.Skill1 = XmlHelper.Read(node, StringTable.Get(2042)) as string;
            this.Skill2 = XmlHelper.Read(node, StringTable.Get(2059)) as string;
            this.HeadModel3D = XmlHelper.Read(node, StringTable.Get(2094)) as string;
            this.BodyModel3D = XmlHelper.Read(node, StringTable.Get(2113)) as string;
            this.LowerModel3D = XmlHelper.Read(node, StringTable.Get(2150)) as string;
            this.SideModel3D = XmlHelper.Read(node, StringTable.Get(2171)) as string;
            this.HeadModel = XmlHelper.Read(node, StringTable.Get(2210)) as string;
            this.SideModel = XmlHelper.Read(node, StringTable.Get(2225)) as string;
            this.BodyModel = XmlHelper.Read(node, StringTable.Get(2250)) as string;
            this.LowerModel = XmlHelper.Read(node, StringTable.Get(2283)) as string;
            this.Role2 = XmlHelper.Read(node, StringTable.Get(2302)) as string;
            this.Role1 = XmlHelper.Read(node, StringTable.Get(2331)) as string;
            this.PurpleBarImage = XmlHelper.Read(node, StringTable.Get(2368)) as string;
            this.BorderColor = XmlHelper.Read(node, StringTable.Get(2379)) as string;
            this.BorderImage = XmlHelper.Read(node, StringTable.Get(2400)) as string;
            this.ColumnImage = XmlHelper.Read(node, StringTable.Get(2429)) as string;
            this.ColumnTopImage = XmlHelper.Read(node, StringTable.Get(2462)) as string;
            this.ColumnBottomImage = XmlHelper.Read(node, StringTable.Get(2501)) as string;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns>克隆得到的AX对象</returns>
        public override BaseOleObject Clone()
        {
            // The copy starts from the constructor defaults, and the base class copies its shared
            // state before the fields are set. columnWidth is not copied, so the clone has 0 until
            // its own UpdateOutline or MoveTo runs.
            mCharacter returnCharacter = new mCharacter();
            base.CopyTo(returnCharacter);

            returnCharacter.BackgroundColor = this.backgroundColor;
            returnCharacter.BackgroundImage = this.backgroundImage;
            returnCharacter.MaskImage = this.maskImage;
            // Fonts are cloned so that each control owns an independent Font object. Colours are
            // value types, and strings are immutable, so they are assigned directly.
            returnCharacter.NameFont = this.nameFont.Clone() as Font;
            returnCharacter.TypeFont = this.typeFont.Clone() as Font;
            returnCharacter.NameColor = this.nameColor;
            returnCharacter.TypeColor = this.typeColor;
            returnCharacter.TypeBackColor = this.typeBackColor;
            returnCharacter.TypeText = this.typeText;
            returnCharacter.NameText = this.nameText;
            returnCharacter.Skill1 = this.skill1;
            returnCharacter.Skill2 = this.skill2;
            returnCharacter.HeadModel3D = this.headModel3D;
            returnCharacter.BodyModel3D = this.bodyModel3D;
            returnCharacter.LowerModel3D = this.lowerModel3D;
            returnCharacter.SideModel3D = this.sideModel3D;
            returnCharacter.ModeSize = this.modeSize;
            returnCharacter.HeadModel = this.headModel;
            returnCharacter.BodyModel = this.bodyModel;
            returnCharacter.SideModel = this.sideModel;
            returnCharacter.LowerModel = this.lowerModel;
            returnCharacter.Role1 = this.role1;
            returnCharacter.Role2 = this.role2;
            returnCharacter.ColumnImage = this.columnImage;
            returnCharacter.ColumnTopImage = this.columnTopImage;
            returnCharacter.ColumnBottomImage = this.columnBottomImage;
            returnCharacter.PurpleBarImage = this.purpleBarImage;
            returnCharacter.BorderImage = this.borderImage;
            returnCharacter.BorderColor = this.borderColor;
            return returnCharacter;
        }

    }
}
