/*
 * xUnit tests for each control kind. Each test checks colours at chosen pixels before and after
 * image paths are set, then round-trips the control through Save and Load and checks the loaded
 * copies. Clone is checked to keep values while not sharing fonts or positions. Further tests
 * cover bind IDs kept across saves and Load failing on a bad number.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using Xunit;

namespace A.Tests
{
    public class ControlTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own dir value.
        /// </summary>
        readonly string dir = H.Dir();

        [Fact]
        public void PictureElementDrawsMediaOrPlaceholderMovesAndRoundTrips()
        {
            PictureElement picture = new PictureElement();
            // With no Mediathek, red is expected at (105,105); the same point must turn blue once
            // the blue file is set.
            H.Pixel(Color.Red, H.Draw(picture), 105, 105);

            string blue = H.Image(dir, "blue.png", 30, 10, Color.Blue);
            picture.Mediathek = blue;
            picture.EventName = "click";
            picture.Delimiter = ";";
            H.Pixel(Color.Blue, H.Draw(picture), 105, 105);

            picture.MoveTo(50, 50);
            Assert.Equal(50, picture.Position.X);
            Assert.Equal(50, picture.Position.Y);
            // The outline takes the image's own size, not Width x Height.
            Assert.True(picture.HitTest(new Point(75, 55)));
            Assert.False(picture.HitTest(new Point(55, 65)));

            // Each PictureElement that H.RoundTrip yields gets the same checks.
            foreach (PictureElement loaded in H.RoundTrip(picture, dir, blue))
            {
                // Every text is read as a file name: from a directory it comes back under it.
                Assert.EndsWith("click", loaded.EventName);
                // The delimiter is read like a file name too, so only its end is compared.
                Assert.EndsWith(";", loaded.Delimiter);
                Assert.Equal(50, loaded.Position.X);
                // A loaded copy keeps the 50,50 position, so blue is checked near that corner
                // instead of at (105,105).
                H.Pixel(Color.Blue, H.Draw(loaded), 55, 55);
            }
            PictureElement copy = (PictureElement)picture.Clone();
            Assert.Equal(blue, copy.Mediathek);
            Assert.Equal(50, copy.Position.X);
            // A separate Position object means that changing one control's position object does
            // not show through in the other.
            Assert.NotSame(picture.Position, copy.Position);
        }

        [Fact]
        public void ButtonStretchesBackgroundBetweenIconsAndRoundTripsItsLook()
        {
            ButtonElement button = new ButtonElement();
            button.TextOffsetX = 200;
            button.TextOffsetY = 7;
            // With no images set, the button is expected red at (30,9).
            H.Pixel(Color.Red, H.Draw(button), 30, 9);

            string icon = H.Image(dir, "icon.png", 10, 18, Color.Lime);
            string back = H.Image(dir, "back.png", 40, 18, Color.Blue);
            button.BackgroundImage = back;
            button.LeftIcon = icon;
            Bitmap oneIcon = H.Draw(button);
            // With only LeftIcon set, the left end still shows the blue background. Lime appears
            // there only once RightIcon is set as well.
            H.Pixel(Color.Blue, oneIcon, 3, 9);

            button.RightIcon = icon;
            Bitmap both = H.Draw(button);
            H.Pixel(Color.Lime, both, 3, 9);
            H.Pixel(Color.Blue, both, 30, 9);
            // With both icons set, lime is at x=3 and x=56 and blue at x=30 between them.
            H.Pixel(Color.Lime, both, 56, 9);

            // A fractional, bold size checks that Load gives the exact 12.5 back and keeps the
            // style.
            button.TextFont = new Font(SystemFonts.DefaultFont.FontFamily, 12.5f, FontStyle.Bold);
            button.TextColor = Color.Navy;
            button.BackColor = Color.Olive;
            button.ActiveColor = Color.Teal;
            foreach (ButtonElement loaded in H.RoundTrip(button, dir, icon, back))
            {
                Assert.Equal(200, loaded.TextOffsetX);
                Assert.Equal(7, loaded.TextOffsetY);
                Assert.Equal(12.5f, loaded.TextFont.Size);
                Assert.True(loaded.TextFont.Bold);
                // Colours are compared through ToArgb, because a Color built from values does not
                // equal a named colour such as Color.Navy under Color.Equals.
                Assert.Equal(Color.Navy.ToArgb(), loaded.TextColor.ToArgb());
                Assert.Equal(Color.Olive.ToArgb(), loaded.BackColor.ToArgb());
                Assert.Equal(Color.Teal.ToArgb(), loaded.ActiveColor.ToArgb());
                H.Pixel(Color.Blue, H.Draw(loaded), 30, 9);
            }
            ButtonElement copy = (ButtonElement)button.Clone();
            Assert.NotSame(button.TextFont, copy.TextFont);
            // The clone's font is a different object but equal by value.
            Assert.Equal(button.TextFont, copy.TextFont);
            Assert.Equal(icon, copy.RightIcon);
        }

        [Fact]
        public void TextObjectFillsItsBoxOutlinesWhenEmptyAndRoundTrips()
        {
            TextObject text = new TextObject();
            text.BackColor = Color.Yellow;
            Bitmap empty = H.Draw(text);
            // When Text is empty the box is filled yellow at (50,40), while (40,30) is black.
            H.Pixel(Color.Yellow, empty, 50, 40);
            H.Pixel(Color.Black, empty, 40, 30);

            text.Text = "Hello";
            text.Alignment = StringAlignment.Far;
            text.ForeColor = Color.Maroon;
            // Once Text is set, (40,30) shows the fill, so that black is drawn only while there is
            // no text.
            H.Pixel(Color.Yellow, H.Draw(text), 40, 30);

            foreach (TextObject loaded in H.RoundTrip(text, dir))
            {
                Assert.Equal("Hello", loaded.Text);
                Assert.Equal(StringAlignment.Far, loaded.Alignment);
                Assert.Equal(Color.Maroon.ToArgb(), loaded.ForeColor.ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), loaded.BackColor.ToArgb());
                // No font was set, so the default font's size must come back unchanged.
                Assert.Equal(text.Font.Size, loaded.Font.Size);
            }
            TextObject copy = (TextObject)text.Clone();
            Assert.Equal(StringAlignment.Far, copy.Alignment);
            Assert.NotSame(text.Font, copy.Font);
        }

        [Fact]
        public void TextObjectKeepsCentreWhenTheStoredAlignmentIsUnknown()
        {
            XmlNode node = H.Save(new TextObject());
            // The value under StringTable.Get(1433) is replaced by text that names no
            // StringAlignment member. Load must not throw, and it leaves the default Center.
            node.SelectSingleNode(StringTable.Get(1433)).InnerText = "Sideways";
            TextObject loaded = new TextObject();
            loaded.Load(node, dir);
            Assert.Equal(StringAlignment.Center, loaded.Alignment);
        }

        [Fact]
        public void ScrollBarDrawsTrackAndThumbInBothOrientationsAndRoundTrips()
        {
            ScrollBarObject bar = new ScrollBarObject();
            Bitmap vertical = H.Draw(bar);
            // Vertical by default: gray at (60,55) and blue at (140,45). Turning the bar
            // horizontal swaps which point shows which colour.
            H.Pixel(Color.Gray, vertical, 60, 55);
            H.Pixel(Color.Blue, vertical, 140, 45);

            bar.IsVertical = false;
            Bitmap horizontal = H.Draw(bar);
            H.Pixel(Color.Gray, horizontal, 140, 47);
            H.Pixel(Color.Blue, horizontal, 60, 55);

            string thumb = H.Image(dir, "thumb.png", 12, 12, Color.Red);
            bar.IsVertical = true;
            bar.ThumbImage = thumb;
            bar.ArrowImage = thumb;
            // Red appears at (140,55) once the thumb and arrow paths point at the red file.
            H.Pixel(Color.Red, H.Draw(bar), 140, 55);

            bar.IsVertical = false;
            foreach (ScrollBarObject loaded in H.RoundTrip(bar, dir, thumb))
            {
                Assert.False(loaded.IsVertical);
                // Only file names are compared, because loading from a directory puts the
                // directory in front of them.
                Assert.Equal("thumb.png", Path.GetFileName(loaded.ArrowImage));
                // A track image that was never set comes back as the empty string, not as the
                // directory alone.
                Assert.Equal(string.Empty, loaded.TrackImage);
                H.Pixel(Color.Red, H.Draw(loaded), 140, 55);
            }
            ScrollBarObject copy = (ScrollBarObject)bar.Clone();
            Assert.False(copy.IsVertical);
            Assert.Equal(thumb, copy.ThumbImage);
        }

        [Fact]
        public void TabbarDrawsImageOrFillAndRoundTrips()
        {
            TabbarObject tabs = new TabbarObject();
            tabs.BackColor = Color.Yellow;
            Bitmap filled = H.Draw(tabs);
            // With no background image the bar is filled with BackColor, here yellow at (350,25).
            H.Pixel(Color.Yellow, filled, 350, 25);
            // The three titles are written from the left edge on.
            Assert.Contains(true, Dark(filled, 13, 120, 12, 24));
            Assert.DoesNotContain(true, Dark(filled, 250, 355, 12, 24));

            string back = H.Image(dir, "tabs.png", 350, 20, Color.Blue);
            tabs.BackgroundImage = back;
            tabs.HighlightColor = Color.Pink;
            tabs.InactiveColor = Color.Silver;
            tabs.ForeColor = Color.Green;
            H.Pixel(Color.Blue, H.Draw(tabs), 350, 25);

            foreach (TabbarObject loaded in H.RoundTrip(tabs, dir, back))
            {
                Assert.Equal(Color.Yellow.ToArgb(), loaded.BackColor.ToArgb());
                Assert.Equal(Color.Pink.ToArgb(), loaded.HighlightColor.ToArgb());
                Assert.Equal(Color.Silver.ToArgb(), loaded.InactiveColor.ToArgb());
                Assert.Equal(Color.Green.ToArgb(), loaded.ForeColor.ToArgb());
                Assert.Equal(tabs.Font.Size, loaded.Font.Size);
                H.Pixel(Color.Blue, H.Draw(loaded), 350, 25);
            }
            TabbarObject copy = (TabbarObject)tabs.Clone();
            Assert.Equal(back, copy.BackgroundImage);
            Assert.NotSame(tabs.Font, copy.Font);
        }

        /// <summary>
        /// Returns one flag per pixel in the half-open box from x0 to x1 and from y0 to y1, column
        /// by column, true where brightness is below 0.5. For x 13..120 and y 12..24 that gives
        /// 107*12 = 1284 flags, and pixel (x,y) sits at (x-13)*12 + (y-12).
        /// </summary>
        static bool[] Dark(Bitmap bitmap, int x0, int x1, int y0, int y1)
        {
            bool[] dark = new bool[(x1 - x0) * (y1 - y0)];
            for (int x = x0; x < x1; x++)
                for (int y = y0; y < y1; y++)
                    dark[(x - x0) * (y1 - y0) + y - y0] = bitmap.GetPixel(x, y).GetBrightness() < 0.5f;
            return dark;
        }

        [Fact]
        public void RectangleImageDrawsAtOwnSizeOrStretchedAndItsOutlineFollows()
        {
            RectangleImageObject rect = new RectangleImageObject();
            Bitmap empty = H.Draw(rect);
            // With no image the control draws only an outline: black at (30,30) and white inside
            // at (50,50).
            H.Pixel(Color.Black, empty, 30, 30);
            H.Pixel(Color.White, empty, 50, 50);

            string image = H.Image(dir, "rect.png", 20, 10, Color.Blue);
            rect.ImagePath = image;
            Bitmap own = H.Draw(rect);
            // At the image's own size, (35,35) is blue while (60,60) stays white.
            H.Pixel(Color.Blue, own, 35, 35);
            H.Pixel(Color.White, own, 60, 60);
            // The outline is measured only when UpdateOutline is called, so HitTest would
            // otherwise still use the earlier size.
            rect.UpdateOutline();
            Assert.True(rect.HitTest(new Point(45, 35)));
            // (45,35) is a hit and (45,45) is not, so the outline follows the image's height
            // rather than the box's.
            Assert.False(rect.HitTest(new Point(45, 45)));

            rect.IsStretched = true;
            // Stretched, the image reaches (75,75), and after measuring again the outline covers
            // that point too.
            H.Pixel(Color.Blue, H.Draw(rect), 75, 75);
            rect.UpdateOutline();
            Assert.True(rect.HitTest(new Point(75, 75)));

            foreach (RectangleImageObject loaded in H.RoundTrip(rect, dir, image))
            {
                Assert.Equal("rect.png", Path.GetFileName(loaded.ImagePath));
                H.Pixel(Color.Blue, H.Draw(loaded), 35, 35);
            }
            RectangleImageObject copy = (RectangleImageObject)rect.Clone();
            Assert.True(copy.IsStretched);
            Assert.Equal(image, copy.ImagePath);
        }

        [Fact]
        public void ProgressBarDrawsGradientOrImageInBothOrientationsAndRoundTrips()
        {
            mProgressBar bar = new mProgressBar();
            bar.BorderColor = Color.Blue;
            Bitmap vertical = H.Draw(bar);
            // Greenish and Reddish accept a range of shades, so gradient pixels pass without
            // matching one exact colour. The border colour is checked at x=22, just left of the
            // bar.
            Assert.True(Greenish(vertical.GetPixel(25, 60)));
            Assert.True(Reddish(vertical.GetPixel(214, 60)));
            Assert.True(Greenish(vertical.GetPixel(25, 80)));
            H.Pixel(Color.Blue, vertical, 22, 60);

            bar.IsVertical = false;
            Bitmap horizontal = H.Draw(bar);
            // Horizontal: green lower down at y=85, red at y=55 across x=50 and x=150.
            Assert.True(Greenish(horizontal.GetPixel(50, 85)));
            Assert.True(Reddish(horizontal.GetPixel(50, 55)));
            Assert.True(Reddish(horizontal.GetPixel(150, 55)));

            string image = H.Image(dir, "bar.png", 4, 4, Color.Magenta);
            bar.BarImage = image;
            // With BarImage set, (50,70) shows the image in place of the gradient.
            H.Pixel(Color.Magenta, H.Draw(bar), 50, 70);

            foreach (mProgressBar loaded in H.RoundTrip(bar, dir, image))
            {
                Assert.False(loaded.IsVertical);
                Assert.Equal(Color.Blue.ToArgb(), loaded.BorderColor.ToArgb());
                H.Pixel(Color.Magenta, H.Draw(loaded), 50, 70);
            }
            mProgressBar copy = (mProgressBar)bar.Clone();
            Assert.False(copy.IsVertical);
            Assert.Equal(image, copy.BarImage);
        }

        /// <summary>
        /// Greenish needs G &gt; 100 and R &lt; 100, and Reddish needs R &gt; 200 and G &lt; 100.
        /// For example (30,180,40) is greenish, (230,40,40) is reddish and (150,150,0) is neither.
        /// </summary>
        static bool Greenish(Color c) { return c.G > 100 && c.R < 100; }
        static bool Reddish(Color c) { return c.R > 200 && c.G < 100; }

        [Fact]
        public void CharacterCardDrawsItsPartsAndRoundTrips()
        {
            mCharacter card = new mCharacter();
            card.BackgroundColor = Color.Yellow;
            // The card is measured before each draw because its side column depends on the images
            // set.
            card.UpdateOutline();
            Bitmap plain = H.Draw(card);
            H.Pixel(Color.Yellow, plain, 100, 200);
            // Without images, yellow fills the card at (100,200), and the green column placeholder
            // shows at (240,200).
            H.Pixel(Color.Green, plain, 240, 200);

            string back = H.Image(dir, "card.png", 10, 10, Color.Blue);
            string head = H.Image(dir, "head.png", 24, 20, Color.Red);
            string lower = H.Image(dir, "lower.png", 24, 20, Color.Red);
            string strip = H.Image(dir, "strip.png", 8, 20, Color.Purple);
            card.BackgroundImage = back;
            card.HeadModel = head;
            card.LowerModel = lower;
            card.PurpleBarImage = strip;
            card.NameText = "Hero";
            card.NameColor = Color.Teal;
            card.UpdateOutline();
            Bitmap full = H.Draw(card);
            H.Pixel(Color.Blue, full, 100, 200);
            // The head shows red at (238,55) and the strip purple at (238,74), both in the side
            // column.
            H.Pixel(Color.Red, full, 238, 55);
            H.Pixel(Color.Purple, full, 238, 74);

            XmlNode node = H.Save(card);
            mCharacter fromDir = new mCharacter();
            // Unlike the other controls, the card keeps its stored short names when loaded from a
            // directory, so HeadModel is just "head.png".
            fromDir.Load(node, dir);
            Assert.Equal("head.png", fromDir.HeadModel);
            Assert.Equal("Hero", fromDir.NameText);
            Assert.Equal(Color.Teal.ToArgb(), fromDir.NameColor.ToArgb());
            mCharacter fromZip = new mCharacter();
            // Loading through the archive must still draw the head and the strip from the zipped
            // files.
            fromZip.Load(node, new ResourceArchive(H.Zip(dir, back, head, lower, strip)));
            fromZip.UpdateOutline();
            Bitmap loaded = H.Draw(fromZip);
            H.Pixel(Color.Red, loaded, 238, 55);
            H.Pixel(Color.Purple, loaded, 238, 74);

            mCharacter copy = (mCharacter)card.Clone();
            Assert.Equal(head, copy.HeadModel);
            Assert.NotSame(card.NameFont, copy.NameFont);

            // With LowerModel cleared, purple shows at (238,347) and no longer at (238,46).
            card.LowerModel = string.Empty;
            Bitmap noLower = H.Draw(card);
            H.Pixel(Color.Purple, noLower, 238, 347);
            Assert.NotEqual(Color.Purple.ToArgb(), noLower.GetPixel(238, 46).ToArgb());
        }

        [Fact]
        public void CharacterColumnIsSixteenWithoutImagesAndAtMostThirtyTwo()
        {
            mCharacter card = new mCharacter();
            Assert.Equal(16, ColumnWidth(card));
            card.HeadModel = H.Image(dir, "h24.png", 24, 10, Color.Red);
            Assert.Equal(24, ColumnWidth(card));
            card.LowerModel = H.Image(dir, "l40.png", 40, 10, Color.Red);
            Assert.Equal(32, ColumnWidth(card));
            card.LowerModel = string.Empty;
            Assert.Equal(24, ColumnWidth(card));
        }

        /// <summary>The green column placeholder spans the column width at the card's right edge.</summary>
        static int ColumnWidth(mCharacter card)
        {
            // Measuring first fixes the column width that the drawing then uses.
            card.UpdateOutline();
            Bitmap bitmap = H.Draw(card);
            int width = 0;
            // Counts green pixels leftward from x=249 on row 330 and stops at the first one that
            // is not green. For a 24-wide column, x=249..226 are green and 225 is not, giving 24.
            // A non-green pixel at 249 gives 0.
            while (bitmap.GetPixel(249 - width, 330).ToArgb() == Color.Green.ToArgb())
                width++;
            return width;
        }

        [Fact]
        public void PictureGadgetDrawsPictureOrOutlineAndRoundTrips()
        {
            PictureGadget gadget = new PictureGadget();
            Bitmap empty = H.Draw(gadget);
            // When empty, the gadget shows fuchsia at (30,30) and white inside at (50,50).
            H.Pixel(Color.Fuchsia, empty, 30, 30);
            H.Pixel(Color.White, empty, 50, 50);

            string image = H.Image(dir, "gadget.png", 10, 10, Color.Blue);
            gadget.PictureFileName = image;
            // Once PictureFileName is set, (75,75) shows the blue picture.
            H.Pixel(Color.Blue, H.Draw(gadget), 75, 75);

            foreach (PictureGadget loaded in H.RoundTrip(gadget, dir, image))
            {
                Assert.Equal("gadget.png", Path.GetFileName(loaded.PictureFileName));
                H.Pixel(Color.Blue, H.Draw(loaded), 75, 75);
            }
            // Clone keeps the full path, not a short name.
            Assert.Equal(image, ((PictureGadget)gadget.Clone()).PictureFileName);
        }

        [Fact]
        public void BindIdsStayAcrossSavesAndClearWithAnEmptyName()
        {
            TextObject text = new TextObject();
            text.BindControl = "orders";
            H.Save(text);
            // The ID is read only after a Save, and it must no longer be empty by then.
            Guid first = text.BindControlID;
            Assert.NotEqual(Guid.Empty, first);
            XmlNode node = H.Save(text);
            // A second save keeps the same Guid, and BindColumnID stays empty because no column
            // was named.
            Assert.Equal(first, text.BindControlID);
            Assert.Equal(Guid.Empty, text.BindColumnID);

            TextObject loaded = new TextObject();
            // Loading through a ResourceArchive keeps both the stored ID and the name.
            loaded.Load(node, new ResourceArchive(H.Zip(dir)));
            Assert.Equal(first, loaded.BindControlID);
            Assert.Equal("orders", loaded.BindControl);

            text.BindControl = string.Empty;
            H.Save(text);
            // Saving with an empty name sets the ID back to Guid.Empty.
            Assert.Equal(Guid.Empty, text.BindControlID);
        }

        [Fact]
        public void LoadStopsOnABadSize()
        {
            XmlNode node = H.Save(new ScrollBarObject());
            // The value under StringTable.Get(1185) becomes non-numeric text, and Load throws
            // FormatException instead of falling back to a default as the alignment case does.
            node.SelectSingleNode(StringTable.Get(1185)).InnerText = "wide";
            Assert.Throws<FormatException>(() => new ScrollBarObject().Load(node, dir));
        }
    }
}
