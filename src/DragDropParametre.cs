/*
 * Builds a palette of coloured labels placed left to right, each one draggable into the code strip
 * as a copy. Each label's Tag holds a codec object built from either an operation number or the
 * label's text. The strip reads that Tag when the label is dropped. Clear resets the layout so
 * that new labels start again at the left margin.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Epona
{
	public class DragDropParametre : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private Label lastenter = null;

		public DragDropParametre()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Places the new label 10 pixels right of the last one added, or at X 5 when it is the
        /// first. Its width is 10 × taille, so taille 4 gives 40 pixels at height 15. The return
        /// value is always 0.
        /// </summary>
        public int add(string nom, int taille, Color color, int numero_OP)
        {
            System.Windows.Forms.Label l = new Label();
            
            l.Name = nom;
            l.Text = nom;

            if (lastenter != null)
            {
                l.Location = new System.Drawing.Point(lastenter.Location.X + lastenter.Size.Width + 10, 5);
            }
            else
            {
                l.Location = new System.Drawing.Point(5, 5);
            }
            l.Size = new System.Drawing.Size(10 * taille, 15);
            l.BorderStyle = BorderStyle.FixedSingle;
            l.BackColor = color;
            lastenter = l;

            l.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StartDrag);
            
            this.Controls.Add(l);
            this.Refresh();

            // A non-negative operation number is stored as numero; a negative one marks a literal
            // token, whose text is stored as valeur instead.
            if (numero_OP >= 0)
            {
                l.Tag = new Ocarina.Codage.CodeurCodage { numero = numero_OP };
            }
            else
            {
                l.Tag = new Ocarina.Codage.CodeurCodage { valeur = l.Text };
            }
            return 0;
        }
        /// <summary>
        /// The same handler is attached to each label and to the palette itself. A press on empty
        /// palette space matches no label, so no drag starts.
        /// </summary>
        private void StartDrag(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Label source = null;

            foreach (Label l in this.Controls)
            {
                if (sender == l)
                {
                    source = l;
                }
            }

            if (source == null)
                return;
            else
                this.DoDragDrop(source, DragDropEffects.Copy);
        }

        public void Clear()
        {
            // Reset so the next token starts again at the left margin; the removed tokens are
            // disposed to free their handles.
            lastenter = null;
            foreach (Label l in new System.Collections.ArrayList(this.Controls))
                l.Dispose();
            this.Controls.Clear();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DragDropParametre
            // 
            this.AllowDrop = true;
            this.Name = "DragDropParametre";
            this.Size = new System.Drawing.Size(581, 26);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StartDrag);
            this.ResumeLayout(false);
        }
    }
}
