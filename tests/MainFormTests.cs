/*
 * Tests the main form's two owner-drawn lists and its draw counter. Each test builds a new
 * MainForm and looks up controls by name. The Draw helper calls a list's protected OnDrawItem
 * through reflection and returns the darkest pixel painted, and the tests compare that pixel with
 * the expected brush colour.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ColorComboBoxTest
{
	public class MainFormTests
	{
		/// <summary>
		/// These are built from ARGB values rather than taken as named colours because Color
		/// equality also compares whether a colour is named. Draw returns unnamed colours, so these
		/// must be unnamed too.
		/// </summary>
		private static readonly Color Red = Color.FromArgb(255, 0, 0);
		private static readonly Color Green = Color.FromArgb(0, 128, 0);
		private static readonly Color Blue = Color.FromArgb(0, 0, 255);

		/// <summary>
		/// Raises the list's own DrawItem for one item on a white bitmap and returns the darkest
		/// pixel drawn, which is the brush's colour (anti-aliased edges are lighter).
		/// </summary>
		private static Color Draw(ComboBox comboBox, int index)
		{
			using (Bitmap bitmap = new Bitmap(400, 30))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.White);
				DrawItemEventArgs args = new DrawItemEventArgs(graphics, comboBox.Font, new Rectangle(Point.Empty, bitmap.Size),
					index, DrawItemState.None, Color.Black, Color.White);
				// Reflection is needed because OnDrawItem is protected.
				typeof(ComboBox).GetMethod("OnDrawItem", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(comboBox, new object[] { args });

				Color darkest = Color.White;
				for (int x = 0; x < bitmap.Width; x++)
					for (int y = 0; y < bitmap.Height; y++)
					{
						Color pixel = bitmap.GetPixel(x, y);
						// Darkness is the sum of the three channels, and only a strictly darker
						// pixel replaces the current one, so among equally dark pixels the first
						// found is kept. If nothing was drawn, the result stays white.
						if (pixel.R + pixel.G + pixel.B < darkest.R + darkest.G + darkest.B)
							darkest = pixel;
					}
				// This drops the pixel's alpha and builds an opaque, unnamed colour that can equal
				// Red, Green or Blue.
				return Color.FromArgb(darkest.R, darkest.G, darkest.B);
			}
		}

		[Fact]
		public void BoundListShowsEachRowInItsTypeColour()
		{
			using (MainForm form = new MainForm())
			{
				ComboBox comboBox = (ComboBox)form.Controls["_testComboBox"];

				Assert.Equal(DrawMode.OwnerDrawVariable, comboBox.DrawMode);
				Assert.Equal(10, comboBox.Items.Count);
				Assert.Equal("Тестовая строка № 1 с типом 0", comboBox.GetItemText(comboBox.Items[0]));
				Assert.Equal("Тестовая строка № 10 с типом 2", comboBox.GetItemText(comboBox.Items[9]));

				// Rows 3/4 and 6/7 are the borders between the types.
				Assert.Equal(Red, Draw(comboBox, 0));
				Assert.Equal(Red, Draw(comboBox, 2));
				Assert.Equal(Green, Draw(comboBox, 3));
				Assert.Equal(Green, Draw(comboBox, 5));
				Assert.Equal(Blue, Draw(comboBox, 6));
				Assert.Equal(Blue, Draw(comboBox, 9));
			}
		}

		[Fact]
		public void HandFilledListShowsEachNumberInItsValueColour()
		{
			using (MainForm form = new MainForm())
			{
				ComboBox comboBox = (ComboBox)form.Controls["_testNonBindedComboBox"];
				Color[] expected = { Red, Red, Blue, Green, Green, Blue, Blue, Blue, Blue, Blue };

				Assert.Equal(DrawMode.OwnerDrawVariable, comboBox.DrawMode);
				Assert.Equal(10, comboBox.Items.Count);
				Assert.Equal("4", comboBox.SelectedItem);
				for (int i = 0; i < 10; i++)
				{
					Assert.Equal((i + 1).ToString(), comboBox.Items[i]);
					Assert.Equal(expected[i], Draw(comboBox, i));
				}
			}
		}

		[Fact]
		public void CounterLabelCountsDrawsOfBothLists()
		{
			using (MainForm form = new MainForm())
			{
				Label label = (Label)form.Controls["_evenCounterLabel"];
				const string prefix = "Всего срабатываний DrawItem: ";

				Draw((ComboBox)form.Controls["_testComboBox"], 0);
				Assert.StartsWith(prefix, label.Text);
				// The current count is taken as a baseline instead of assuming zero, so the checks
				// rely only on each later draw adding one.
				int count = int.Parse(label.Text.Substring(prefix.Length));

				Draw((ComboBox)form.Controls["_testNonBindedComboBox"], 0);
				Assert.Equal(prefix + (count + 1), label.Text);
				Draw((ComboBox)form.Controls["_testComboBox"], 1);
				Assert.Equal(prefix + (count + 2), label.Text);
			}
		}
	}
}
