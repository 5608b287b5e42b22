/*
 * Tests the SS_Y_WHL plug-in by building one element's parameters for three stations, clearing the
 * shared static drawing, and running the action the plug-in returns. The helper requires that
 * exactly one entity is left and that it carries every input parameter as XData. The facts then
 * check the family name, the solid's colour, its section and vertex counts, and chosen vertex
 * positions.
 */
using System;
using System.Collections.Generic;
using Mrx.Plugin;
using Xunit;

public class DrawMethodTests
{
    // Stations i = 0, 1, 2 at (xs[i], i, 10 + i), 右偏角 90° and P_i 45°; SS_Y_WHL.cfg has B1 0.5, B2 0.25, H 0.8.
    static Entity Draw(double[] xs, double bearing1 = 0)
    {
        // The colour "#102030" is expected to come back as Color 16, 32, 48 (hex 10, 20 and 30).
        var s = new Dictionary<string, string> { ["族名"] = "SS_Y_WHL", ["color"] = "#102030" };
        var d = new Dictionary<string, double> { ["右偏角"] = 90 };
        for (var i = 0; i < 3; i++)
        {
            d["P_" + i] = 45;
            d["X_" + i] = xs[i];
            d["Y_" + i] = i;
            d["Z_" + i] = 10 + i;
            d["北偏角_" + i] = i == 1 ? bearing1 : 0;
        }
        // Drawing is static, so entities from an earlier test would remain without this; ids are
        // not reset, and no check depends on them.
        Drawing.Entities.Clear();
        new DrawMethod_SS_Y_WHL.DrawMethod_SS_Y_WHL().DrawMethod().drawMethod(s, d, new List<ulong>());
        // Single means only the lofted solid may remain in the drawing after the action runs.
        var solid = Assert.Single(Drawing.Entities).Value;
        Assert.All(s, p => Assert.Equal(p.Value, solid.XData[p.Key]));
        // Numbers are compared through their default ToString, so the plug-in must store them in
        // that same text form.
        Assert.All(d, p => Assert.Equal(p.Value.ToString(), solid.XData[p.Key]));
        return solid;
    }

    [Fact]
    public void RegistersTheFamilyItDraws() =>
        Assert.Equal(new[] { "SS_Y_WHL" }, new DrawMethod_SS_Y_WHL.DrawMethod_SS_Y_WHL().DrawMethod().familyName);

    [Fact]
    public void DrawsOneColouredSolidLoftedFromThreeSections()
    {
        // Only station 1 is turned by π/2: vertex 6, (0.825, 0, 0.8), becomes (0, 0.825, 0.8) and,
        // moved to (1, 1, 11), gives (1, 1.825, 11.8).
        var solid = Draw(new double[] { 0, 1, 2 }, Math.PI / 2);

        Assert.Equal("Solid", solid.Kind);
        Assert.Equal(new[] { 16, 32, 48 }, solid.Color);
        Assert.Equal(3, solid.Sections.Count);
        Assert.All(solid.Sections, section => Assert.Equal(11, section.Count));
        // Vertex 6 is ((B1 + 0.325) / sin 右偏角, 0, H), turned by 北偏角_i and moved to station i.
        var expected = new[] { new Point(0.825, 0, 10.8), new Point(1, 1.825, 11.8), new Point(2.825, 2, 12.8) };
        for (var i = 0; i < 3; i++)
        {
            Assert.Equal(expected[i].X, solid.Sections[i][6].X, 9);
            Assert.Equal(expected[i].Y, solid.Sections[i][6].Y, 9);
            Assert.Equal(expected[i].Z, solid.Sections[i][6].Z, 9);
        }
    }

    [Fact]
    public void CrossSlopesAreNegatedWhereXIncreases()
    {
        // Vertex 1 lies (B1 + B2 + 0.325) * tan P_i = 1.075 below -0.1, or above it where P_i is negated.
        var xs = new[] { new double[] { 0, 2, 1 }, new double[] { 2, 0, 1 } };
        // The first station is compared with the next X and the others with the previous X. For xs
        // 0, 2, 1 the first two rise (true, true) and the last falls (false).
        var negated = new[] { new[] { true, true, false }, new[] { false, false, true } };
        for (var k = 0; k < 2; k++)
        {
            var solid = Draw(xs[k]);
            for (var i = 0; i < 3; i++)
                Assert.Equal(negated[k][i] ? 0.975 : -1.175, solid.Sections[i][1].Z - (10 + i), 9);
        }
    }
}
