using System.Drawing;
using System.Windows.Forms;
using Epona;

namespace Example
{
	/// <summary>
	/// Hosts the palette above the code row: drag a token from the palette onto the row.
	/// </summary>
	static class Program
	{
		static void Main()
		{
			Form form = new Form();
			// A small font, so the token text fits the tokens' 15 pixel height.
			form.Font = new Font(FontFamily.GenericSansSerif, 7);
			form.ClientSize = new Size(620, 70);

			DragDropParametre palette = new DragDropParametre();
			palette.add("+", 3, Color.LightGreen, 1);
			palette.add("-", 3, Color.LightGreen, 2);
			palette.add("si", 4, Color.LightBlue, 3);
			palette.add("afficher", 8, Color.Khaki, 4);
			palette.add("42", 4, Color.White, -1);

			DragDropCodage row = new DragDropCodage();
			row.Location = new Point(0, 30);
			row.BackColor = Color.WhiteSmoke;

			form.Controls.Add(palette);
			form.Controls.Add(row);
			Application.Run(form);
		}
	}
}
