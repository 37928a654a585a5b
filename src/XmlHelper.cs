/*
 * Converts fonts, colors, object positions, file names and plain values to and from XML elements,
 * and declares the enums these formats use. Each writer creates an element, tags it with a
 * type-name attribute, appends it to the parent and then adds one child element per component. The
 * readers locate the element by an XPath path and parse those children back. Font size is written
 * and read through the culture that CreateFormatCulture builds, while the other numbers use
 * default ToString and Parse. Element names come from StringTable keys, so a writer and its reader
 * must use the same keys.
 */
using System;
using System.IO;
using System.Drawing;
using System.Xml;
using System.Globalization;

namespace A {
#region helper class to read / write XML format fonts, colors and filenames

  public class XmlHelper {
    /// <summary>
    /// All members are static, and the private constructor keeps the class from being instantiated.
    /// </summary>
    private XmlHelper() {}

  	/// <summary>
  	/// Size goes through the fixed culture so it reads back with the same culture in ReadFont on any
  	/// machine; Bold and Italic use bool.ToString ("True"/"False"), which Boolean.Parse accepts.
  	/// </summary>
  	public static void Write(XmlDocument document, XmlNode parent, string elementName, Font value) {
      IFormatProvider format = XmlHelper.CreateFormatCulture();
      XmlNode element = document.CreateElement(elementName);
      // Every writer uses key 2584 for this attribute and stores the full type name, for example
      // "System.Drawing.Font". The readers in this class never read it back.
      XmlAttribute typeAttribute = document.CreateAttribute(StringTable.Get(2584));
			typeAttribute.Value = typeof(Font).ToString();
			element.Attributes.Append(typeAttribute);

      // The element is attached to the parent before its children are added. ReadFont finds each
      // child by name, so the order of the children does not matter when reading.
      parent.AppendChild(element);
      XmlNode nameNode = document.CreateElement(StringTable.Get(1));
      nameNode.InnerText = value.Name;
      element.AppendChild(nameNode);

      XmlNode sizeNode = document.CreateElement(StringTable.Get(2593));
      sizeNode.InnerText = value.Size.ToString(format);
      element.AppendChild(sizeNode);

      XmlNode boldNode = document.CreateElement(StringTable.Get(2602));
      boldNode.InnerText = value.Bold.ToString();
      element.AppendChild(boldNode);

      XmlNode italicNode = document.CreateElement(StringTable.Get(2611));
      italicNode.InnerText = value.Italic.ToString();
      element.AppendChild(italicNode);
    }

  	public static void Write(XmlDocument document, XmlNode parent, string elementName, Color value) {
      XmlNode element = document.CreateElement(elementName);
      XmlAttribute typeAttribute = document.CreateAttribute(StringTable.Get(2584));
			typeAttribute.Value = typeof(Color).ToString();
			element.Attributes.Append(typeAttribute);

      parent.AppendChild(element);

      XmlNode alphaNode = document.CreateElement(StringTable.Get(2624));
      // Each channel is a byte written as decimal text from 0 to 255. ReadColor parses these with
      // Int32.Parse and passes them to Color.FromArgb, which accepts that range.
      alphaNode.InnerText = value.A.ToString();
      element.AppendChild(alphaNode);

      XmlNode redNode = document.CreateElement(StringTable.Get(2635));
      redNode.InnerText = value.R.ToString();
      element.AppendChild(redNode);

      XmlNode greenNode = document.CreateElement(StringTable.Get(2642));
      greenNode.InnerText = value.G.ToString();
      element.AppendChild(greenNode);

      XmlNode blueNode = document.CreateElement(StringTable.Get(2653));
      blueNode.InnerText = value.B.ToString();
      element.AppendChild(blueNode);
    }

  	/// <summary>
  	/// Writes a file name as a plain object element holding only the file's short name. A non-empty
  	/// name is reported to the report's FileSaved member when it is non-null, even if the file
  	/// exists; the missing flag is set when the file does not exist.
  	/// </summary>
  	public static void Write(XmlDocument document, XmlNode parent, string elementName, string fileName, SaveReport fileReport) {
      String name = fileName;
      // An empty name skips the report and falls through to write an empty element. For a
      // non-empty name, fileReport must be non-null because FileSaved is read from it.
      if ( name != String.Empty ) {
				Boolean fileMissing = false;
				// The missing flag is set only when a handler exists, which is also the only case
				// in which the SavedFile is reported.
				if ( !File.Exists(name) && fileReport.FileSaved != null ) {
					fileMissing = true;
				}
				
				SavedFile savedFile = new SavedFile(name);
				savedFile.IsMissing = fileMissing;
				if ( fileReport.FileSaved != null ) {
					fileReport.FileSaved(savedFile);
				}
      }
      // For an existing "C:\data\logo.png" only "logo.png" is stored, while a path that does not
      // exist is kept whole.
      if ( File.Exists(name) ) {
        name = new FileInfo(name).Name;
      }
      // With four arguments this call resolves to the object overload, so the element gets a
      // System.String type attribute and the name as its text.
      XmlHelper.Write(document, parent, elementName, name);
    }
  	public static void Write(XmlDocument document, XmlNode parent, string elementName, object value) {
      XmlNode element = document.CreateElement(elementName);
      XmlAttribute typeAttribute = document.CreateAttribute(StringTable.Get(2584));
			// A null value throws here, because GetType is called on it.
			typeAttribute.Value = value.GetType().ToString();
			element.Attributes.Append(typeAttribute);
      // Plain ToString uses the current culture, unlike the font size, which uses the fixed
      // culture.
      element.InnerText = value.ToString();
      parent.AppendChild(element);
    }

  	public static void Write(XmlDocument document, XmlNode parent, ObjectPosition value) {
      // The element name is fixed rather than passed in, and ReadPosition searches the same name
      // under the node it is given.
      XmlNode element = document.CreateElement(StringTable.Get(1717));
      XmlAttribute typeAttribute = document.CreateAttribute(StringTable.Get(2584));
			typeAttribute.Value = value.GetType().ToString();
			element.Attributes.Append(typeAttribute);

      parent.AppendChild(element);

      XmlNode firstNode = document.CreateElement(StringTable.Get(2662));
      firstNode.InnerText = value.X.ToString();
      element.AppendChild(firstNode);

      XmlNode secondNode = document.CreateElement(StringTable.Get(2671));
      secondNode.InnerText = value.Y.ToString();
      element.AppendChild(secondNode);

      XmlNode thirdNode = document.CreateElement(StringTable.Get(2680));
      thirdNode.InnerText = value.Z.ToString();
      element.AppendChild(thirdNode);
    }
    public static String ReadPath(XmlNode node, String path, String prefix) {
      // Read returns null when the path matches nothing, and that case falls through to
      // String.Empty.
      String text = (String)XmlHelper.Read(node, path);
      if(text != null) {
        if(text.Length > 0) {
          // With prefix "dir" and text "a.txt", the result is "dir", then the StringTable
          // separator, then "a.txt". A null prefix throws here once the text is non-empty.
          if(prefix.Length > 0) {
            return prefix + StringTable.Get(359) + text;
          } else {
            return text;
          }
        }
      }
      return String.Empty;
    }
    public static object Read(XmlNode node, String path) {
      object result = null;
      // The path is XPath evaluated relative to the node, and only the first match is used.
      XmlNode element = node.SelectSingleNode(path);
      if (element != null) {
        result = element.InnerText;
      }
      return result;
    }

    public static ObjectPosition ReadPosition(XmlNode node) {
      XmlNode element = node.SelectSingleNode(StringTable.Get(1717));
      // Unlike ReadFont and ReadColor, a missing element or child throws here instead of returning
      // a default.
      int first = int.Parse(element.SelectSingleNode(StringTable.Get(2662)).InnerText);
      int second = int.Parse(element.SelectSingleNode(StringTable.Get(2671)).InnerText);
      int third = int.Parse(element.SelectSingleNode(StringTable.Get(2680)).InnerText);

      return new ObjectPosition(first,second,third);
    }

    private static CultureInfo CreateFormatCulture() {
      // A new culture is built on each call, and its separators and signs are overwritten so the
      // format does not depend on machine settings.
      CultureInfo culture = new CultureInfo(StringTable.Get(2689));

      culture.DateTimeFormat.DateSeparator = StringTable.Get(2700);
      culture.DateTimeFormat.TimeSeparator = StringTable.Get(2703);
      culture.DateTimeFormat.PMDesignator = StringTable.Get(2706);
      culture.DateTimeFormat.AMDesignator = StringTable.Get(2711);
      culture.DateTimeFormat.ShortDatePattern = StringTable.Get(2716);
      culture.DateTimeFormat.LongTimePattern = StringTable.Get(2733);
      culture.NumberFormat.NegativeSign = StringTable.Get(2754);
      culture.NumberFormat.NumberDecimalSeparator = StringTable.Get(2757);
      culture.NumberFormat.NumberGroupSeparator = StringTable.Get(2760);
      // Pattern 1 places the negative sign directly before the number, as in "-n".
      culture.NumberFormat.NumberNegativePattern = 1;
      culture.NumberFormat.PositiveSign = StringTable.Get(2763);
      // This applies to the "N" format only. Size.ToString(format) uses the general format, so the
      // size is not cut to two decimals.
      culture.NumberFormat.NumberDecimalDigits = 2;
      return culture;
    }
		
		public static Font ReadFont(XmlNode node, System.String path) {
			Font result = null;
			XmlNode element = node.SelectSingleNode(path);
			if(element != null) {
				IFormatProvider format = XmlHelper.CreateFormatCulture();
				System.String name = element.SelectSingleNode(StringTable.Get(1)).InnerText;
				System.Single fontSize = float.Parse(element.SelectSingleNode(StringTable.Get(2593)).InnerText,format);
				System.Boolean bold = Boolean.Parse(element.SelectSingleNode(StringTable.Get(2602)).InnerText);
				System.Boolean italic = Boolean.Parse(element.SelectSingleNode(StringTable.Get(2611)).InnerText);
				FontStyle fontStyle = FontStyle.Regular;
				// Bold "True" with italic "False" gives FontStyle.Bold. Underline and strikeout
				// are never written, so they are lost on a round trip.
				if(bold) fontStyle |= FontStyle.Bold;
				if(italic) fontStyle |= FontStyle.Italic;
				result = new Font(name,fontSize,fontStyle);
			}
			return result;
		}

		public static Color ReadColor(XmlNode node, System.String path) {
			// Black is returned when the path matches nothing, and a missing child inside the
			// element throws.
			Color result = Color.Black;
			XmlNode element = node.SelectSingleNode(path);
			if(element != null) {
				System.Int32 A = Int32.Parse(element.SelectSingleNode(StringTable.Get(2624)).InnerText);
				System.Int32 R = Int32.Parse(element.SelectSingleNode(StringTable.Get(2635)).InnerText);
				System.Int32 G = Int32.Parse(element.SelectSingleNode(StringTable.Get(2642)).InnerText);
				System.Int32 B = Int32.Parse(element.SelectSingleNode(StringTable.Get(2653)).InnerText);
				result = Color.FromArgb(A,R,G,B);
			}
			return result;
		}
	}

#endregion
  
#region library formats

  /// <summary>
  /// AZ is a column guide, ZZ a row guide. ContactPoint saves the member's name as its Dir.
  /// </summary>
  public enum ContactDirection {
    AZ,
    ZZ,
  }

  public enum ObjectKind {
    Object,
    ContactPoint,
    Control,
  }

  /// <summary>
  /// The names VF shares with YF carry the same numbers, for example RZ is 4 in both.
  /// </summary>
  public enum VF {
    AZ,
    ZZ,
    FZ,
    XZ,
    RZ,
    HZ,
  }

  public enum YF {
    AZ = 0,
    ZZ = 1,
    FZ = 2,
    XZ = 3,
    /// <summary>
    /// WZ is declared out of numeric order. Each value from 0 to 10 is used exactly once.
    /// </summary>
    WZ = 9,
    RZ = 4,
    LZ = 6,
    HZ = 5,
    SZ = 7,
    GZ = 8,
    OZ = 10,
  }

#endregion
	
}
