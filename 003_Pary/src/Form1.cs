/*
 * Shows a window with one button; each click builds three arrays of Para pairs (random ints 0 to
 * 9, random doubles in [0, 1), and twelve fixed string pairs). Each array is shown in a message
 * box, sorted in place with Array.Sort, then shown again. The sorted order comes entirely from the
 * comparison Para<T> defines.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Para;

namespace Pary
{
    public class Form1 : Form
    {
        private Button button1;
        /// <summary>
        /// Stays null because the designer code adds no components, which is why Dispose checks it
        /// before disposing.
        /// </summary>
        private IContainer components = null;

        public Form1()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // button1
            //
            this.button1.Location = new System.Drawing.Point(12, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(117, 38);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            this.button1.Click += new EventHandler(this.button1_Click);
            //
            // Form1
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 267);
            this.Controls.Add(this.button1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // A single Random serves every draw in this click, so all values come from one
            // sequence.
            Random rand = new Random();
            Para<int>[] Intarray = new Para<int>[10];
            int i = 0;
            while (i < Intarray.Length)
            {
                // Next(10) yields 0 to 9 for each component, so duplicate pairs such as (3,7)
                // twice are likely among ten.
                Intarray[i] = new Para<int>(rand.Next(10), rand.Next(10));
                i++;
            }
            string s = "";
            foreach (Para<int> x in Intarray)
                s += x.ToString() + "\n";
            MessageBox.Show("Para<int>\n" + s);
            // Array.Sort uses the default comparer, so Para<int> must be comparable or the call
            // throws InvalidOperationException; the sort is unstable, so equal pairs may swap.
            Array.Sort(Intarray);
            s = "";
            foreach (Para<int> x in Intarray)
                s += x.ToString() + "\n";
            MessageBox.Show("Para<int> po sortowaniu\n" + s);

            Para<double>[] Doublearray = new Para<double>[10];
            i = 0;
            while (i < Intarray.Length)
            {
                // NextDouble returns values in [0, 1), so ties are unlikely here.
                Doublearray[i] = new Para<double>(rand.NextDouble(), rand.NextDouble());
                i++;
            }
            string s2 = "";
            foreach (Para<double> x in Doublearray)
                s2 += x.ToString() + "\n";
            MessageBox.Show("Para<double>\n" + s2);
            Array.Sort(Doublearray);
            s2 = "";
            foreach (Para<double> x in Doublearray)
                s2 += x.ToString() + "\n";
            MessageBox.Show("Para<double> po sortowaniu\n" + s2);

            // The input is fixed, so the sorted result depends only on how Para<string> compares
            // its strings.
            Para<string>[] Stringarray = new Para<string>[12];
            Stringarray[0] = new Para<string>("Wrona", "Ewa");
            Stringarray[1] = new Para<string>("Lis", "Anna");
            Stringarray[2] = new Para<string>("Bąk", "Zofia");
            Stringarray[3] = new Para<string>("Sowa", "Ida");
            Stringarray[4] = new Para<string>("Kruk", "Ola");
            Stringarray[5] = new Para<string>("Czapla", "Ela");
            Stringarray[6] = new Para<string>("Jeż", "Iga");
            Stringarray[7] = new Para<string>("Dąb", "Ula");
            Stringarray[8] = new Para<string>("Grab", "Lena");
            Stringarray[9] = new Para<string>("Buk", "Hanna");
            Stringarray[10] = new Para<string>("Orzeł", "Nina");
            Stringarray[11] = new Para<string>("Sikora", "Ada");
            string s3 = "";
            foreach (Para<string> x in Stringarray)
                s3 += x.ToString() + "\n";
            MessageBox.Show("Para<string>\n" + s3);
            Array.Sort(Stringarray);
            s3 = "";
            foreach (Para<string> x in Stringarray)
                s3 += x.ToString() + "\n";
            MessageBox.Show("Para<string> po sortowaniu\n" + s3);
        }
    }
}
