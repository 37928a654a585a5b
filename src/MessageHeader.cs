using System;
using System.Collections;
using System.Drawing;

using System.Xml;

namespace A
{
	/// <summary>
	/// Заголовок.
	/// </summary>
	public abstract class MessageHeader
	{
		#region Приватные поля класса
		/// <summary>
		/// Название заголовка или сообщения.
		/// </summary>
		protected string name;
		/// <summary>
		/// Коллекция строк для заголовка (сообщения).
		/// </summary>
		protected ArrayList elements;
		/// <summary>
		/// Коллекция котнейнеров.
		/// </summary>
		private ArrayList containers;
		/// <summary>
		/// Разделитель.
		/// </summary>
		private bool separator;
		/// <summary>
		/// Картинка.
		/// </summary>
		private string imagePath;
		/// <summary>
		/// Флаг auto size.
		/// </summary>
		private bool autoSize;
		/// <summary>
		/// Флаг картинки
		/// </summary>
		private bool useImage;
		/// <summary>
		/// Прямоугольник обрезания картинки.
		/// </summary>
		private Rectangle clipRectangle;
		#endregion

		public MessageHeader()
		{
			elements = new ArrayList();
			containers = new ArrayList();

			separator = false;
			imagePath = null;
			autoSize = false;
			useImage = false;
			clipRectangle = Rectangle.Empty;
		}


		#region Публичные заголовки.
		/// <summary>
		/// Возвращает или устанавливает имя заголовка.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// Возвращает или устанавливает флаг разделителя.
		/// </summary>
		public bool Separator
		{
			get
			{
				return separator;
			}
			set
			{
				separator = value;
			}
		}

		/// <summary>
		/// Воззвращает линейный контейнер с текстовой информацией.
		/// </summary>
		public ArrayList Elements
		{
			get
			{
				return elements;
			}
		}

		/// <summary>
		/// Возвращает линейный контейнер картнки заголовка.
		/// </summary>
		public ArrayList ImageContainers
		{
			get
			{
				return containers;
			}
		}

		/// <summary>
		/// Возвращает или устанавливает путь к файлу изобаржения.
		/// </summary>
		public string ImagePath
		{
			get
			{
				return imagePath;
			}
			set
			{
				imagePath = value;
			}
		}

		/// <summary>
		/// Возвращает или устанавливает флаг растягивания изображения.
		/// </summary>
		public bool AutoSize
		{
			get
			{
				return autoSize;
			}
			set
			{
				autoSize = value;
			}
		}


		/// <summary>
		/// Возвращает или устанавливает флаг использования изображения.
		/// </summary>
		public bool UseImage
		{
			get
			{
				return useImage;
			}
			set
			{
				useImage = value;
			}
		}

		/// <summary>
		/// Возвращает или устанавливает прямоугольник обрезания изображения.
		/// </summary>
		public Rectangle ClipRectangle
		{
			get
			{
				return clipRectangle;
			}
			set
			{
				clipRectangle = value;
			}
		}
		#endregion

		#region Конструкторы
		/// <summary>
		/// Создать объект на основа xml ноды.
		/// </summary>
		/// <param name="node">Xml нода.</param>
		public void Load(XmlNode node, ResourceArchive resources)
		{
			// The name child must exist: SelectSingleNode returns null when it is missing, and
			// reading InnerText then throws a NullReferenceException.
			XmlNode noded = node.SelectSingleNode(StringTable.Get(1));
			this.Name = noded.InnerText;

            this.ImagePath = XmlHelper.Read(node, StringTable.Get(10)) as string;

			// AutoSize changes only when the attribute is present. Boolean.Parse accepts only
			// "true" or "false" (case-insensitive) and throws FormatException on anything else.
			string uses = XmlHelper.Read(node, StringTable.Get(41)) as string;
			if (uses != null)
			{
				this.AutoSize = Boolean.Parse(uses);
			}

			// The clip rectangle is read only when the use-image flag is present. In that case all
			// four coordinates are required, because int.Parse throws on null or on non-numeric
			// text.
			string use = XmlHelper.Read(node, StringTable.Get(60)) as string;
			if (use != null)
			{
				this.UseImage = Boolean.Parse(use);
				int x = int.Parse(XmlHelper.Read(node, StringTable.Get(81)) as string);
				int y = int.Parse(XmlHelper.Read(node, StringTable.Get(98)) as string);
				int width = int.Parse(XmlHelper.Read(node, StringTable.Get(113)) as string);
				int height = int.Parse(XmlHelper.Read(node, StringTable.Get(132)) as string);
				this.ClipRectangle = new Rectangle(x, y, width, height);
			}

			// Element tags that match none of the known kinds are skipped silently. Elements keep
			// the order they have in the XML.
			foreach (XmlNode item in node.SelectSingleNode(StringTable.Get(153)).SelectNodes(StringTable.Get(170)))
			{
				ControlObject ele = null;
				string tag = item.SelectSingleNode(StringTable.Get(185)).InnerText;
				if (tag == StringTable.Get(208))
				{
					ele = new PictureElement();
				}
				else if (tag == StringTable.Get(221))
				{
					ele = new TextObject();
				}
				else if (tag == StringTable.Get(243))
				{
					ele = new ButtonElement();
				}
				else if (tag == StringTable.Get(254))
				{
					ele = new PictureGadget();
				}
				else if (tag == StringTable.Get(265))
				{
					ele = new ScrollBarObject();
				}
				else if (tag == StringTable.Get(276))
				{
					ele = new mProgressBar();
				}
				else if (tag == StringTable.Get(304))
				{
					ele = new TabbarObject();
				}
				else if (tag == StringTable.Get(321))
				{
					ele = new mCharacter();
				}
				else if (tag == StringTable.Get(336))
				{
					ele = new RectangleImageObject();
				}
				if (ele != null)
				{
					// Load must run before UpdateOutline, so that the hit path is built from the position that
					// was just loaded.
					ele.Load(item, resources);
					ele.UpdateOutline();
					elements.Add(ele);
				}
			}
		}

		/// <summary>
		/// Заггрузить заполнение из Xml ноды.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="directory"></param>
		public void Load(XmlNode node, string directory)
		{

			// This overload resolves files against a directory and also loads the image
			// containers, which the resource overload does not.
			XmlNode noded = node.SelectSingleNode(StringTable.Get(1));
			this.Name = noded.InnerText;

            string fileName = XmlHelper.Read(node, StringTable.Get(10)) as string;
            // The path is the directory, then a separator string, then the file name. The bitmap
            // is opened at once, so a missing file throws here, before any container or element is
            // read.
            this.ImagePath = string.Concat(directory, StringTable.Get(359), fileName);
            Image image = new Bitmap(this.ImagePath);

			string uses = XmlHelper.Read(node, StringTable.Get(41)) as string;
			if (uses != null)
			{
				this.AutoSize = Boolean.Parse(uses);
			}

			string use = XmlHelper.Read(node, StringTable.Get(60)) as string;
			if (use != null)
			{
				this.UseImage = Boolean.Parse(use);
				int x = int.Parse(XmlHelper.Read(node, StringTable.Get(81)) as string);
				int y = int.Parse(XmlHelper.Read(node, StringTable.Get(98)) as string);
				int width = int.Parse(XmlHelper.Read(node, StringTable.Get(113)) as string);
				int height = int.Parse(XmlHelper.Read(node, StringTable.Get(132)) as string);
				this.ClipRectangle = new Rectangle(x, y, width, height);
			}

			if (image != null)
			{
				foreach (XmlNode item in node.SelectSingleNode(StringTable.Get(362)).SelectNodes(StringTable.Get(389)))
				{
					// Every container is created with the full size of the header picture.
					ContactPoint cont = new ContactPoint(ContactDirection.AZ, 0, image.Size);
					cont.Load(item, directory);
					this.ImageContainers.Add(cont);
				}

				foreach (XmlNode item in node.SelectSingleNode(StringTable.Get(153)).SelectNodes(StringTable.Get(170)))
				{
					ControlObject ele = null;
					string tag = item.SelectSingleNode(StringTable.Get(185)).InnerText;
					if (tag == StringTable.Get(208))
					{
						ele = new PictureElement();
					}
					else if (tag == StringTable.Get(221))
					{
						ele = new TextObject();
					}
					else if (tag == StringTable.Get(243))
					{
						ele = new ButtonElement();
					}
					else if (tag == StringTable.Get(254))
					{
						ele = new PictureGadget();
					}
					else if (tag == StringTable.Get(265))
					{
						ele = new ScrollBarObject();
					}
					else if (tag == StringTable.Get(276))
					{
						ele = new mProgressBar();
					}
					else if (tag == StringTable.Get(304))
					{
						ele = new TabbarObject();
					}
					else if (tag == StringTable.Get(321))
					{
						ele = new mCharacter();
					}
					else if (tag == StringTable.Get(336))
					{
						ele = new RectangleImageObject();
					}
					if (ele != null)
					{
						ele.Load(item, directory);
						ele.UpdateOutline();
						elements.Add(ele);
					}
				}
				image.Dispose();
			}
		}

		/// <summary>
		/// Возвращает строковое представление класса.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return name;
		}
		#endregion

		/// <summary>
		/// Скопировать заголовок в указанный объект.
		/// </summary>
		/// <param name="target">Объект, в который копируется заголовок.</param>
		public void CopyTo(MessageHeader target)
		{
			// The target's lists are cleared first, then refilled with Clone copies, so the target
			// shares no element or container objects with this header.
			target.Elements.Clear();
			foreach (ControlObject ele in elements)
			{
				target.Elements.Add(ele.Clone());
			}

			target.ImageContainers.Clear();
			foreach (ContactPoint cont in containers)
			{
				target.ImageContainers.Add(cont.Clone());
			}

			// Name is not copied; the target keeps its own name.
			target.Separator = separator;
			target.ImagePath = imagePath;
			target.AutoSize = autoSize;
			target.UseImage = useImage;
			target.ClipRectangle = clipRectangle;
		}
	}
}
