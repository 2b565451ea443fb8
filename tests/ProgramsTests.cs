/*
 * Checks two small programs: that Form1's first control lists twelve built-in types in a fixed
 * order, and that Para sorts by its first value, then by its second.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Para;
using Xunit;

public class ProgramsTests
{
    [Fact]
    public void SimpleTypesFormListsTheTwelveTypesInOrder()
    {
        using (var form = new WindowsApplication1.Form1())
        {
            // Each line starts with the type name, so splitting at ':' or ',' extracts it.
            var items = ((ListBox)form.Controls[0]).Items.Cast<string>().ToArray();
            Assert.Equal("sbyte: od -128 do 127, rozmiar: 1", items[0]);
            Assert.Equal(new[] { "sbyte", "byte", "short", "int", "long", "ushort", "uint", "ulong", "char", "float", "double", "decimal" },
                items.Select(line => line.Split(':', ',')[0]));
        }
    }

    [Fact]
    public void ParaSortsByFirstValueThenBySecond()
    {
        // (5, 9) and (5, 1) tie on the first value, so the second value puts (5, 1) first.
        var ints = new[] { new Para<int>(5, 9), new Para<int>(2, 7), new Para<int>(5, 1) };
        Array.Sort(ints);
        Assert.Equal("(2, 7) (5, 1) (5, 9)", string.Join(" ", ints.Select(p => p.ToString())));

        var strings = new[] { new Para<string>("Wrona", "Ewa"), new Para<string>("Lis", "Anna"), new Para<string>("Lis", "Ada") };
        Array.Sort(strings);
        Assert.Equal("(Lis, Ada) (Lis, Anna) (Wrona, Ewa)", string.Join(" ", strings.Select(p => p.ToString())));
    }
}
