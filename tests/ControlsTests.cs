/*
 * Checks the palette and the code row without a real drag. Palette tests read the bounds, colours
 * and Tag payloads of the labels that add creates. Row tests feed hand-built DragEventArgs to the
 * Row subclass, which exposes the protected drag handlers. Each test builds its own controls and
 * checks order through Left values, since a drop adds the copy at the end of Controls but places
 * it by X.
 */
using System.Drawing;
using System.Windows.Forms;
using Ocarina.Codage;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Epona.Tests
{
	/// <summary>
	/// A row whose own drag events a test raises, as Windows Forms does.
	/// </summary>
	class Row : DragDropCodage
	{
		/// <summary>
		/// Calls the protected handlers directly, so a test can raise drag events without a real
		/// drag.
		/// </summary>
		public void Over(DragEventArgs e) { OnDragOver(e); }
		public void Drop(DragEventArgs e) { OnDragDrop(e); }
	}

	public class PaletteTests
	{
		[Fact]
		public void AddLaysTokensOutLeftToRightAndTagsThem()
		{
			DragDropParametre palette = new DragDropParametre();
			palette.add("+", 4, Color.Red, 0);
			palette.add("12", 2, Color.Blue, -1);
			Label op = (Label)palette.Controls[0], literal = (Label)palette.Controls[1];

			// Width 4 becomes 40 pixels at the 5 pixel margin, and the next token follows a 10
			// pixel gap: 5 + 40 + 10 = 55.
			Assert.Equal(new Rectangle(5, 5, 40, 15), op.Bounds);
			Assert.Equal(new Rectangle(55, 5, 20, 15), literal.Bounds);
			Assert.Equal(Color.Red, op.BackColor);
			Assert.Equal(Color.Blue, literal.BackColor);
			// An operation token carries its number and no value, while the literal token (number
			// -1) carries its text as the value.
			Assert.Equal(0, ((CodeurCodage)op.Tag).numero);
			Assert.Null(((CodeurCodage)op.Tag).valeur);
			Assert.Equal("12", ((CodeurCodage)literal.Tag).valeur);
		}

		[Fact]
		public void ClearEmptiesAndTheNextTokenStartsAtTheMargin()
		{
			DragDropParametre palette = new DragDropParametre();
			palette.add("+", 4, Color.Red, 3);
			Control token = palette.Controls[0];
			palette.Clear();
			Assert.Empty(palette.Controls);
			Assert.True(token.IsDisposed);

			palette.add("-", 2, Color.Red, 4);
			// Clear also resets the layout position, so the next token starts at the margin again.
			Assert.Equal(new Point(5, 5), palette.Controls[0].Location);
		}
	}

	public class RowTests
	{
		static Label Token(int width)
		{
			Label l = new Label();
			l.Width = width;
			return l;
		}

		// A drag of a label at screen X x; on a parentless row at x=0 that is 5 + the local X.
		static DragEventArgs At(int x, Label data)
		{
			return new DragEventArgs(new DataObject(data), 0, x, 10, DragDropEffects.Copy, DragDropEffects.None);
		}

		[Fact]
		public void AddAtPlacesAtThePredecessorsRightEdgeAndShiftsTheRest()
		{
			DragDropCodage row = new DragDropCodage();
			Label a = Token(40), b = Token(30), c = Token(20), d = Token(10);
			row.addAt(a, 0);
			row.addAt(b, 1);
			row.addAt(c, 1);
			// Row tokens abut with no gap: c inserted at index 1 lands at a's right edge, 5 + 40 =
			// 45, and b shifts to 45 + 20 = 65.
			Assert.Equal(new[] { 5, 45, 65 }, new[] { a.Left, c.Left, b.Left });

			row.addAt(d, 0);
			Assert.Equal(new[] { 5, 15, 55, 75 }, new[] { d.Left, a.Left, c.Left, b.Left });
		}

		[Fact]
		public void DragOverRaisesTheTokenUnderTheCursorAndResetsTheOthers()
		{
			Panel parent = new Panel();
			parent.Left = 100;
			Row row = new Row();
			row.Left = 20;
			parent.Controls.Add(row);
			Label a = Token(40), b = Token(30), c = Token(50);
			row.addAt(a, 0);
			row.addAt(b, 1);
			row.addAt(c, 2);

			// Tokens span a 5–45, b 45–75 and c 75–125; the parent's 100 and the row's 20 are
			// added, so local X 60 falls inside b.
			DragEventArgs e = At(100 + 20 + 5 + 60, a);
			row.Over(e);
			Assert.Equal(DragDropEffects.Copy, e.Effect);
			Assert.Equal(BorderStyle.Fixed3D, b.BorderStyle);
			Assert.Equal(BorderStyle.FixedSingle, a.BorderStyle);
			Assert.Equal(BorderStyle.FixedSingle, c.BorderStyle);

			// Local X 300 lies past c's right edge at 125, so no token is raised and b goes back
			// to the single border.
			row.Over(At(100 + 20 + 5 + 300, a));
			Assert.Equal(BorderStyle.FixedSingle, b.BorderStyle);
		}

		[Fact]
		public void DropInsertsACopyBeforeTheTokenUnderTheCursor()
		{
			DragDropParametre palette = new DragDropParametre();
			palette.add("x", 3, Color.Green, 7);
			Label depart = (Label)palette.Controls[0];
			Row row = new Row();
			Label a = Token(40), b = Token(30);
			row.addAt(a, 0);
			row.addAt(b, 1);

			// Local X 50 falls in b (45–75), so the 30 pixel copy takes 45 and pushes b to 75, yet
			// the copy is the third child in Controls.
			row.Drop(At(5 + 50, depart));
			Label copy = (Label)row.Controls[2];
			Assert.NotSame(depart, copy);
			Assert.Equal("x", copy.Text);
			Assert.Equal(depart.Size, copy.Size);
			Assert.Equal(Color.Green, copy.BackColor);
			Assert.Same(depart.Tag, copy.Tag);
			Assert.Equal(new[] { 5, 45, 75 }, new[] { a.Left, copy.Left, b.Left });
			// Dropping copies the token, so the palette keeps its own label.
			Assert.Same(depart, palette.Controls[0]);
		}

		[Fact]
		public void DropPastAllTokensAppends()
		{
			DragDropParametre palette = new DragDropParametre();
			palette.add("x", 3, Color.Green, 7);
			Row row = new Row();
			Label a = Token(40);
			row.addAt(a, 0);

			// Text from another application carries no label and adds nothing.
			row.Drop(new DragEventArgs(new DataObject("text"), 0, 5 + 300, 10, DragDropEffects.Copy, DragDropEffects.None));
			Assert.Single(row.Controls);

			// X 300 lies past a (5–45), so the copy is appended at a's right edge.
			row.Drop(At(5 + 300, (Label)palette.Controls[0]));
			Assert.Equal(new[] { 5, 45 }, new[] { a.Left, row.Controls[1].Left });
		}

		[Fact]
		public void ClearEmptiesAndTheNextDropStartsAtTheMargin()
		{
			DragDropParametre palette = new DragDropParametre();
			palette.add("x", 3, Color.Green, 7);
			Row row = new Row();
			Label token = Token(40);
			row.addAt(token, 0);
			row.clear();
			Assert.Empty(row.Controls);
			Assert.True(token.IsDisposed);

			row.Drop(At(5 + 300, (Label)palette.Controls[0]));
			// Clear resets the row's layout too, so the dropped copy starts at the margin.
			Assert.Equal(5, row.Controls[0].Left);
		}
	}
}
