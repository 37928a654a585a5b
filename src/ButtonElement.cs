using System.Xml;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace A
{
    /// <summary>
    /// A button element: a background image with optional left and right icons and a text caption
    /// drawn on top.
    /// </summary>
    public class ButtonElement : ControlObject
    {
        #region Приватные поля класса
        /// <summary>
        /// Картинка.
        /// </summary>
        private string backgroundImage;
        /// <summary>
        /// Левая иконка.
        /// </summary>
        private string leftIcon;
        /// <summary>
        /// Правая иконка.
        /// </summary>
        private string rightIcon;
        /// <summary>
        /// Название события для нажатия элемента типа button.
        /// </summary>
        private string eventName;
        /// <summary>
        /// Параметр для события.
        /// </summary>
        private string eventParameter;
        /// <summary>
        /// Значение параметра mediathek.
        /// </summary>
        private string mediathek;
        /// <summary>
        /// Горизонтальный отступ текста от левого верхнего угла кнопки.
        /// </summary>
        private int textOffsetX;
        /// <summary>
        /// Вертикаьный отступ отступ текста от левого верхнего угла кнопки.
        /// </summary>
        private int textOffsetY;
        /// <summary>
        /// Применяемый шрифт.
        /// </summary>
        private Font textFont;
        /// <summary>
        /// Цвет шрифта.
        /// </summary>
        private Color textColor;
        /// <summary>
        /// Цвет фона при обычном отображении.
        /// </summary>
        private Color backColor;
        /// <summary>
        /// Цвет фона при активном отображении.
        /// </summary>
        private Color activeColor;
        #endregion


        #region Конструкторы и деструкторы платформы
        /// <summary>
        /// Инициализирует объект класса и устанавливает заголовок объекта.
        /// </summary>
        public ButtonElement()
            : base(YF.FZ, StringTable.Get(662))
        {
            // Empty strings mean "not set". Draw compares these fields with "" to decide what to
            // draw.
            backgroundImage = string.Empty;
            leftIcon = string.Empty;
            rightIcon = string.Empty;
            eventName = string.Empty;
            eventParameter = string.Empty;
            mediathek = string.Empty;
            // A 9-point font in the default system font family. Width and Height give the default
            // 60x18 button.
            textFont = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9);
            textColor = Color.Black;
            backColor = Color.White;
            activeColor = Color.Black;
            this.Width = 60;
            this.Height = 18;
            textOffsetX = 0;
            textOffsetY = 0;
        }
        #endregion

        #region Публичные свойства и открытые члены класса

        /// <summary>
        /// Возвращает или устанавливает путь к фоновой картинке.
        /// </summary>
        public string BackgroundImage
        {
            get
            {
                return backgroundImage;
            }
            set
            {
                backgroundImage = value;
            }
        }

        /// <summary>
        /// Возвращает или устанавливает путь к левой иконке.
        /// </summary>
        public string LeftIcon
        {
            get
            {
                return leftIcon;
            }
            set
            {
                leftIcon = value;
            }
        }

        /// <summary>
        /// Возвращает или устанавливает путь к правой иконке.
        /// </summary>
        public string RightIcon
        {
            get
            {
                return rightIcon;
            }
            set
            {
                rightIcon = value;
            }
        }

        /// <summary>
        /// Возвращает или устанавливает название события.
        /// </summary>
        public string EventName
        {
            get
            {
                return eventName;
            }
            set
            {
                eventName = value;
            }
        }

        /// <summary>
        /// Возвращает или устанавливает параметр события.
        /// </summary>
        public string EventParameter
        {
            get
            {
                return eventParameter;
            }
            set
            {
                eventParameter = value;
            }
        }

        /// <summary>
        /// Возвращает или устанавливает значение параметра mediathek.
        /// </summary>
        public string Mediathek
        {
            get
            {
                return mediathek;
            }
            set
            {
                mediathek = value;
            }
        }


        /// <summary>
        /// Сдвиг текста по горизонтали от левого угла кнопки.
        /// </summary>
        public int TextOffsetX
        {
            get
            {
                return textOffsetX;
            }
            set
            {
                textOffsetX = value;
            }
        }

        /// <summary>
        /// Сдвиг текста по вертикали от верхнего угла кнопки.
        /// </summary>
        public int TextOffsetY
        {
            get
            {
                return textOffsetY;
            }
            set
            {
                textOffsetY = value;
            }
        }

        /// <summary>
        /// Получить или задать шрифт кнопки.
        /// </summary>
        public Font TextFont
        {
            get
            {
                return textFont;
            }
            set
            {
                textFont = value;
            }
        }

        /// <summary>
        /// Получить или задать цвет шрифта кнопки.
        /// </summary>
        public System.Drawing.Color TextColor
        {
            get
            {
                return textColor;
            }
            set
            {
                textColor = value;
            }
        }

        /// <summary>
        /// Получить или задать цвет фона кнопки.
        /// </summary>
        public System.Drawing.Color BackColor
        {
            get
            {
                return backColor;
            }
            set
            {
                backColor = value;
            }
        }

        /// <summary>
        /// Получить или задать активный цвет кнопки.
        /// </summary>
        public System.Drawing.Color ActiveColor
        {
            get
            {
                return activeColor;
            }
            set
            {
                activeColor = value;
            }
        }
        #endregion

        #region Переопределенные (override) методы класса

        /// <summary>
        /// Отобразить элемент типа button.
        /// </summary>
        /// <param name="graphics">Графический интерфейс.</param>
        /// <param name="offset">Смещение области отображения.</param>
        public override void Draw(Graphics graphics, Point offset)
        {
            int x = offset.X + this.Position.X;
            int y = offset.Y + this.Position.Y;

            // Without a background image, the whole button is drawn as a red placeholder, and the
            // icons are ignored.
            if (this.backgroundImage != "")
            {
                Image left = null;
                Image right = null;
                if (leftIcon != "")
                {
                    // An icon is loaded from an existing file first, then through the model when
                    // the model is present. If neither works, the icon stays null.
                    if (System.IO.File.Exists(leftIcon))
                    {
                        left = new Bitmap(leftIcon);
                    }
                    else if (model != null)
                    {
                        left = new Bitmap(model.OpenRead(leftIcon));
                    }
                }

                if (rightIcon != "")
                {
                    if (System.IO.File.Exists(rightIcon))
                    {
                        right = new Bitmap(rightIcon);
                    }
                    else if (model != null)
                    {
                        right = new Bitmap(model.OpenRead(rightIcon));
                    }
                }

                int width = this.Width;
                int leftWidth = 0;

                // Icons are drawn only when both are available. With just one icon, neither is
                // drawn and the background fills the full width.
                if (left != null && right != null)
                {
                    // The background fills the space between the icons. For example, a width of 60
                    // with a 10-pixel left icon and a 12-pixel right icon gives a 38-pixel
                    // background that starts at x + 10.
                    width -= left.Width + right.Width;
                    leftWidth = left.Width;
                    graphics.DrawImage(left, x, y, left.Width, left.Height);
                    graphics.DrawImage(right, x + this.Width - right.Width, y, right.Width, right.Height);
                }
                if (left != null) left.Dispose();
                if (right != null) right.Dispose();

                if (backgroundImage != string.Empty)
                {
                    Image image = null;
                    if (System.IO.File.Exists(backgroundImage))
                    {
                        image = new Bitmap(backgroundImage);
                    }
                    else if (model != null)
                    {
                        image = new Bitmap(model.OpenRead(backgroundImage));
                    }

                    if (image != null)
                    {
                        // The background is stretched to the remaining width and the full
                        // Height. Only the icons keep their own size.
                        graphics.DrawImage(image, x + leftWidth, y, width, this.Height);
                        image.Dispose();
                    }
                }
            }
            else
            {
                graphics.FillRectangle(Brushes.Red, x, y, Width, Height);
            }

            // The caption is drawn in every case, after the images, so it lies on top of them. Its
            // position is the button's top-left corner plus the text offsets.
            System.Drawing.Brush brush = new System.Drawing.SolidBrush(textColor);
            graphics.DrawString(StringTable.Get(671), textFont, brush, x + this.textOffsetX, y + this.textOffsetY);
            brush.Dispose();
    }

        /// <summary>
        /// Обновить состояние рисуемого объекта.
        /// </summary>
        public override void UpdateOutline()
        {
            this.outline = new System.Drawing.Drawing2D.GraphicsPath();

            int x = this.Position.X;
            int y = this.Position.Y;

            // The hit area is always Width by Height at the button's position, no matter what
            // icons or images it has.
            System.Drawing.RectangleF rectf = new RectangleF(0, 0, this.Width, this.Height);
            rectf.Offset(x, y);

            outline.AddRectangle(rectf);
        }

        /// <summary>
        /// Установить координаты элемента в пиксели. Этой функцией устанавливается центр элемента.
        /// </summary>
        /// <param name="x">Координата по x (Лево).</param>
        /// <param name="y">Координата по y (Верх).</param>
        public override void MoveTo(int x, int y)
        {
            this.Position.X = x - this.Width / 2 + ElementConstants.ElementOffset;
            this.Position.Y = y - this.Height / 2 + ElementConstants.ElementOffset;
            this.UpdateOutline();
        }

        /// <summary>
        /// Сериализировать данные элемента в XML.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        /// <param name="report"></param>
        public override void Save(XmlDocument document, XmlNode parent, SaveReport report)
        {
            // Base fields are written first. Every key here must match the key Deserialize reads.
            base.Save(document, parent, report);
            XmlHelper.Write(document, parent, StringTable.Get(710), BackgroundImage, report);
            XmlHelper.Write(document, parent, StringTable.Get(753), LeftIcon, report);
            XmlHelper.Write(document, parent, StringTable.Get(792), RightIcon, report);
            XmlHelper.Write(document, parent, StringTable.Get(833), EventName, report);
            XmlHelper.Write(document, parent, StringTable.Get(894), EventParameter, report);
            XmlHelper.Write(document, parent, StringTable.Get(951), Mediathek, report);

            // The offsets, font and colours are written through separate XmlHelper.Write overloads
            // that take no report argument.
            XmlHelper.Write(document, parent, StringTable.Get(1010), this.TextOffsetX);
            XmlHelper.Write(document, parent, StringTable.Get(1019), this.TextOffsetY);
            XmlHelper.Write(document, parent, StringTable.Get(1028), this.TextFont);
            XmlHelper.Write(document, parent, StringTable.Get(1037), this.TextColor);
            XmlHelper.Write(document, parent, StringTable.Get(1056), this.BackColor);
            XmlHelper.Write(document, parent, StringTable.Get(1093), this.ActiveColor);
        }

        /// <summary>
        /// Десириализировать данные элемента из XML.
        /// </summary>
        /// <param name="node"></param>
        public override void Load(XmlNode node, ResourceArchive resources)
        {
            base.Load(node, resources);
            Deserialize(node, string.Empty);
        }

        /// <summary>
        /// Десириализировать данные элемента из XML.
        /// </summary>
        /// <param name="node">XML строка, которую необходимо десириализовать.</param>
        public override void Load(XmlNode node, string directory)
        {
            base.Load(node, directory);
            Deserialize(node, directory);
        }
        
        /// <summary>
        /// Десериализация элемента.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="filePath"></param>
        private void Deserialize(XmlNode node, string filePath)
        {
            BackgroundImage = XmlHelper.ReadPath(node, StringTable.Get(710), filePath);
            LeftIcon = XmlHelper.ReadPath(node, StringTable.Get(753), filePath);
            RightIcon = XmlHelper.ReadPath(node, StringTable.Get(792), filePath);
            EventName = XmlHelper.ReadPath(node, StringTable.Get(833), filePath);
            EventParameter = XmlHelper.ReadPath(node, StringTable.Get(894), filePath);
            Mediathek = XmlHelper.ReadPath(node, StringTable.Get(951), filePath);

            // Both offsets are required: int.Parse throws when the value is missing or not
            // numeric.
            TextOffsetX = int.Parse(XmlHelper.Read(node, StringTable.Get(1010)) as string);
            TextOffsetY = int.Parse(XmlHelper.Read(node, StringTable.Get(1019)) as string);

            TextFont = XmlHelper.ReadFont(node, StringTable.Get(1028));
            TextColor = XmlHelper.ReadColor(node, StringTable.Get(1037));
            BackColor = XmlHelper.ReadColor(node, StringTable.Get(1056));
            ActiveColor = XmlHelper.ReadColor(node, StringTable.Get(1093));
        }

        /// <summary>
        /// Добавить копию объекта.
        /// </summary>
        /// <returns>Копия объекта.</returns>
        public override BaseOleObject Clone()
        {
            ButtonElement button = new ButtonElement();
            // CopyTo copies the base state before the button's own fields are set.
            CopyTo(button);
            button.BackgroundImage = backgroundImage;
            button.LeftIcon = leftIcon;
            button.RightIcon = rightIcon;
            button.EventName = eventName;
            button.EventParameter = eventParameter;
            button.Mediathek = mediathek;
            button.TextOffsetX = textOffsetX;
            button.TextOffsetY = textOffsetY;
            // The font is cloned, so the copy and the original never share one Font instance.
            button.TextFont = textFont.Clone() as System.Drawing.Font;
            button.TextColor = textColor;
            button.BackColor = backColor;
            button.ActiveColor = activeColor;
            return button;
        }
        #endregion
    }
}
