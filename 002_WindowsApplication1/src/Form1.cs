/*
 * Fills the form's docked list box, once at construction, with one line for each built-in numeric
 * type and char, giving its minimum, maximum and size in bytes.
 */
using System.Windows.Forms;

namespace WindowsApplication1
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            // This must run first: it creates listBox1, so adding items before it would throw a
            // NullReferenceException.
            InitializeComponent();

            listBox1.Items.Add("sbyte: od " + sbyte.MinValue + " do " + sbyte.MaxValue + ", rozmiar: " + sizeof(sbyte));
            listBox1.Items.Add("byte: od " + byte.MinValue + " do " + byte.MaxValue + ", rozmiar: " + sizeof(byte));
            listBox1.Items.Add("short: od " + short.MinValue + " do " + short.MaxValue + ", rozmiar: " + sizeof(short));
            listBox1.Items.Add("int: od " + int.MinValue + " do " + int.MaxValue + ", rozmiar: " + sizeof(int));
            listBox1.Items.Add("long: od " + long.MinValue + " do " + long.MaxValue + ", rozmiar: " + sizeof(long));
            listBox1.Items.Add("ushort: od " + ushort.MinValue + " do " + ushort.MaxValue + ", rozmiar: " + sizeof(ushort));
            listBox1.Items.Add("uint: od " + uint.MinValue + " do " + uint.MaxValue + ", rozmiar: " + sizeof(uint));
            listBox1.Items.Add("ulong: od " + ulong.MinValue + " do " + ulong.MaxValue + ", rozmiar: " + sizeof(ulong));
            // char gets only its size (2 bytes, one UTF-16 code unit), with no range.
            listBox1.Items.Add("char,  rozmiar: " + sizeof(char));
            // For float and double, MinValue is the most negative finite value, not the smallest
            // positive one.
            listBox1.Items.Add("float: od " + float.MinValue + " do " + float.MaxValue + ", rozmiar: " + sizeof(float));
            listBox1.Items.Add("double: od " + double.MinValue + " do " + double.MaxValue + ", rozmiar: " + sizeof(double));
            // sizeof(decimal) yields 16, the largest size listed.
            listBox1.Items.Add("decimal: od " + decimal.MinValue + " do " + decimal.MaxValue + ", rozmiar: " + sizeof(decimal));
        }
    }
}
