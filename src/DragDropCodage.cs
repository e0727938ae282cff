/*
 * Keeps a row of labels that the user builds by dropping labels dragged from another control, and
 * lays them out left to right in list order. On drop, the source label's text, size, colour and
 * Tag are copied into a new label. The copy is inserted before the label under the pointer, or
 * appended when no label is under it. While dragging, the label under the pointer is drawn with a
 * 3D border. The list and the child controls are kept in the same order, so the list index matches
 * the position on screen.
 */
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Ocarina;
using Ocarina.Codage;

namespace Epona
{
	public class DragDropCodage : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;

        private System.Collections.ArrayList code = new System.Collections.ArrayList();

		public DragDropCodage()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Offers a copy on every drag-over. If the pointer is inside a label's horizontal span,
        /// that label gets a 3D border and the others revert to a single border. If no label is
        /// hit, the loop already reset every border but nothing is repainted.
        /// </summary>
        private void DragOnMe(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;

            Label survole = null;

            foreach (Label l in this.Controls)
            {
                // The pointer's X is turned into a local X by subtracting this control's X, each
                // ancestor's X and the 5-pixel left margin. Only X is tested, since every label
                // sits on the same row at Y 5.
                int absolue = this.Location.X + 5;
                Control p = this.Parent;

                while (p != null)
                {
                    absolue += p.Location.X;
                    p = p.Parent;
                }

                if ((e.X - absolue > l.Location.X && e.X - absolue < l.Location.X + l.Size.Width))
                {
                    survole = l;
                }
                else
                {
                    l.BorderStyle = BorderStyle.FixedSingle;
                }
            }

            if (survole == null)
                return;
            survole.BorderStyle = BorderStyle.Fixed3D;
            this.Refresh();
        }

        /// <summary>
        /// Inserts the label at index i, then moves it and every later label so each starts where
        /// the previous one ends. Labels before i keep their positions.
        /// </summary>
        public void addAt(Label l, int i)
        {
            int x = 5;

            code.Insert(i, l);
            this.Controls.Add(l);
            
            // For example, if the previous label is at X 5 with width 50, the inserted label goes
            // to X 55 and the following labels shift right by its width.
            if(i != 0)
                x = ((Label)code[i - 1]).Size.Width + ((Label)code[i - 1]).Location.X;
            for (int j = i; j < code.Count; j++)
            {
                ((Label)code[j]).Location = new System.Drawing.Point(x, 5);
                x += ((Label)code[j]).Width;
            }
            this.Refresh();
        }

        private void Depose(object sender, System.Windows.Forms.DragEventArgs e)
        {
            Label l = new Label();
            Label depart = (Label)e.Data.GetData(typeof(Label));
            // Text or files from another application carry no label: nothing is dropped.
            if (depart == null)
                return;
            // The default is the end of the list, so a drop that misses every label appends the
            // copy.
            int j = code.Count;

            l.Text = depart.Text;
            l.Size = depart.Size;
            l.BackColor = depart.BackColor;
            l.BorderStyle = BorderStyle.FixedSingle;
            l.Tag = depart.Tag;

            int i = 0;
            int absolue = this.Location.X + 5;
            Control p = this.Parent;

            while (p != null)
            {
                absolue += p.Location.X;
                p = p.Parent;
            }


            // Selects the label whose span contains the pointer; if spans overlapped, the last
            // match would win. For example, with labels at 5–55 and 55–85 and the pointer at local
            // X 60, j becomes 1 and the copy goes before the second label.
            for (i = 0; i < code.Count; i++)
            {
                Label temp = (Label)code[i];

                if ((e.X - absolue > temp.Location.X && e.X - absolue < temp.Location.X + temp.Size.Width))
                {
                    j = i;
                }
            }


            this.addAt(l, j);
        }

        public void clear()
        {
            // Both the controls and the list are cleared together so they stay in step; the removed
            // tokens are disposed to free their handles.
            this.Controls.Clear();
            foreach (Label l in code)
                l.Dispose();
            code.Clear();
        }
		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は
		/// false です。</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DragDropCodage
			// 
            this.AllowDrop = true;
			this.Name = "DragDropCodage";
			this.Size = new System.Drawing.Size(614, 33);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.DragOnMe);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Depose);
			this.ResumeLayout(false);

		}
    }
}
