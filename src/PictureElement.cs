using System.Xml;

using System.Drawing;
using System.Drawing.Imaging;

namespace A
{
    /// <summary>
    /// A picture/video element. It draws an image from Mediathek, or a red placeholder when
    /// Mediathek is empty.
    /// </summary>
    public class PictureElement : ControlObject
    {
        #region Приватные поля класса
        /// <summary>
        /// Название изображения для элемента типа picture/video.
        /// </summary>
        private string stubImageName;
        /// <summary>
        /// Название события для нажатия элемента типа picture/video.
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
        /// Значение параметра mediethek.
        /// </summary>
        private string mediethek;
        /// <summary>
        /// Значение параметра delimiter.
        /// </summary>
        private string delimiter;
        /// <summary>
        /// Значение параметра my.
        /// </summary>
        private string myValue;
        /// <summary>
        /// Путь к каталогу.
        /// </summary>
        private string directoryPath;
        /// <summary>
        /// Картинка.
        /// </summary>
        private Image image;
        #endregion

        #region Конструкторы и деструкторы платформы
        /// <summary>
        /// Инициализирует объект класса Picture и устанавливает заголовок объекта.
        /// </summary>
        public PictureElement()
            : base(YF.AZ, StringTable.Get(662))
        {
            // Устанавливаем положение картинки и размеры 20 х 20 пикселей.
            this.Position.X = 100;
            this.Position.Y = 100;
            // The width and height are 20 by 20. The position is set to (100, 100)
            // above.
            this.Width = 20;
            this.Height = 20;
            // The string fields start empty, not null, because the drawing code compares Mediathek
            // with string.Empty to choose between image and placeholder.
            mediathek = string.Empty;
            eventName = string.Empty;
            stubImageName = string.Empty;
            eventParameter = string.Empty;
            directoryPath = string.Empty;
            delimiter = string.Empty;
            mediethek = string.Empty;
            myValue = string.Empty;
        }
        #endregion

        #region Публичные свойства и открытые члены класса
        /// <summary>
        /// Возвращает или устанавливает название изображения на случай использовнаия заглушки.
        /// </summary>
        public string StubImageName
        {
            get
            {
                return stubImageName;
            }
            set
            {
                stubImageName = value;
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
        /// Возвращает или устанавливает значение параметра mediethek.
        /// </summary>
        public string Mediethek
        {
            get
            {
                return mediethek;
            }
            set
            {
                mediethek = value;
            }
        }

        /// <summary>
        /// Возвращает или устанавливает значение параметра delimiter.
        /// </summary>
        public string Delimiter
        {
            get
            {
                return delimiter;
            }
            set
            {
                delimiter = value;
            }
        }

        /// <summary>
        /// Возвращает или устанавливает значение параметра my.
        /// </summary>
        public string My
        {
            get
            {
                return myValue;
            }
            set
            {
                myValue = value;
            }
        }

        /// <summary>
        /// Возвращает или устанавливает путь к каталогу.
        /// </summary>
        public string DirectoryPath
        {
            get
            {
                return directoryPath;
            }
            set
            {
                directoryPath = value;
            }
        }
        #endregion

        #region Переопределенные (override) методы класса
        /// <summary>
        /// Отобразить элемент типа picture/video.
        /// </summary>
        /// <param name="graphics">Графический интерфейс.</param>
        /// <param name="offset">Смещение области отображения.</param>
        public override void Draw(Graphics graphics, Point offset)
        {
            int x = offset.X + this.Position.X;
            int y = offset.Y + this.Position.Y;

            // An existing file path is loaded directly; otherwise the name is looked up through
            // model.OpenRead as a stream. The image is loaded again on every draw.
            if (Mediathek != string.Empty)
            {
                if (!System.IO.File.Exists(Mediathek))
                {
                    System.IO.MemoryStream mstreamImage = model.OpenRead(Mediathek);
                    image = new Bitmap(mstreamImage);
                }
                else
                {
                    image = new Bitmap(Mediathek);
                }

                if (image != null)
                {
                    graphics.DrawImage(image, x, y, Width, Height);
                    image.Dispose();
                }
            }
            else
            {
                // The red rectangle marks a picture that has no media assigned.
                graphics.FillRectangle(Brushes.Red, x, y, Width, Height);
            }
        }

        /// <summary>
        /// Обновить состояние рисуемого объекта.
        /// </summary>
        public override void UpdateOutline()
        {
            // The hit path is rebuilt from scratch each time, so it never keeps shapes from an
            // earlier position or image.
            this.outline = new System.Drawing.Drawing2D.GraphicsPath();

            int x = this.Position.X;
            int y = this.Position.Y;

            RectangleF rectf = RectangleF.Empty;
            if (Mediathek != string.Empty)
            {
                if (!System.IO.File.Exists(Mediathek))
                {
                    System.IO.MemoryStream mstreamImage = model.OpenRead(Mediathek);
                    image = new Bitmap(mstreamImage);
                }
                else
                {
                    image = new Bitmap(Mediathek);
                }

                outline = new System.Drawing.Drawing2D.GraphicsPath();
                GraphicsUnit graphUnit = GraphicsUnit.Display;
                // With an image, the hit area takes the image's own size, not Width by Height. For
                // example, a 32x24 image at (100, 100) gives the rectangle from (100, 100) to
                // (132, 124).
                rectf = image.GetBounds(ref graphUnit);
                image.Dispose();
            }
            else
            {
                rectf = new RectangleF(0, 0, this.Width, this.Height);
            }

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
            // MoveTo centres the element on (x, y) and then shifts it by ElementOffset. With a
            // width of 20, x = 50 and an offset of 10, the left edge is 50 - 10 + 10 = 50.
            // UpdateOutline is then called so the hit path follows the move.
            UpdateOutline();
        }

        /// <summary>
        /// Сериализировать данные элемента в XML.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="parent"></param>
        /// <param name="report"></param>
        public override void Save(XmlDocument document, XmlNode parent, SaveReport report)
        {
            // Base fields are written first. The keys used here are the same ones Deserialize
            // reads, so any key change must be made in both places.
            base.Save(document, parent, report);
            XmlHelper.Write(document, parent, StringTable.Get(414), Mediathek, report);
            XmlHelper.Write(document, parent, StringTable.Get(437), EventParameter, report);
            XmlHelper.Write(document, parent, StringTable.Get(458), EventName, report);
            XmlHelper.Write(document, parent, StringTable.Get(483), StubImageName, report);
            XmlHelper.Write(document, parent, StringTable.Get(510), DirectoryPath, report);
            XmlHelper.Write(document, parent, StringTable.Get(547), My, report);
            XmlHelper.Write(document, parent, StringTable.Get(582), Delimiter, report);
            XmlHelper.Write(document, parent, StringTable.Get(621), Mediethek, report);
        }

        /// <summary>
        /// Десириализировать данные элемента из XML.
        /// </summary>
        /// <param name="node"></param>
        public override void Load(XmlNode node, ResourceArchive resources)
        {
            base.Load(node, resources);
            // Resource-based loading has no directory, so an empty string is passed as the file
            // path.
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
            Mediathek = XmlHelper.ReadPath(node, StringTable.Get(414), filePath);
            EventParameter = XmlHelper.ReadPath(node, StringTable.Get(437), filePath);
            EventName = XmlHelper.ReadPath(node, StringTable.Get(458), filePath);
            StubImageName = XmlHelper.ReadPath(node, StringTable.Get(483), filePath);
            DirectoryPath = XmlHelper.ReadPath(node, StringTable.Get(510), filePath);
            My = XmlHelper.ReadPath(node, StringTable.Get(547), filePath);
            Delimiter = XmlHelper.ReadPath(node, StringTable.Get(582), filePath);
            Mediethek = XmlHelper.ReadPath(node, StringTable.Get(621), filePath);
        }

        /// <summary>
        /// Добавить копию объекта.
        /// </summary>
        /// <returns>Копия объекта.</returns>
        public override BaseOleObject Clone()
        {
            // CopyTo copies the base state. The loaded image is not copied; the copy loads its own
            // image on the next UpdateOutline or Draw call.
            PictureElement block = new PictureElement();
            CopyTo(block);
            block.StubImageName = stubImageName;
            block.EventName = eventName;
            block.EventParameter = eventParameter;
            block.Mediathek = mediathek;
            block.Mediethek = mediethek;
            block.Delimiter = delimiter;
            block.My = myValue;
            block.DirectoryPath = directoryPath;
            return block;
        }
        #endregion
    }
}
