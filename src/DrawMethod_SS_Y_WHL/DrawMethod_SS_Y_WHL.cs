/*
 * Builds a lofted solid for the SS_Y_WHL family from three cross-section outlines placed at three
 * stations. DrawMethod hands the family name and the drawing delegate to the caller. The delegate
 * reads B1, B2 and H from config by s["族名"], and each station's position, slope and 北偏角 from d.
 * Each station gets the same closed eleven-vertex outline, tilted by its slope, turned about Z and
 * moved to its point. The three outlines are then lofted into one solid and deleted, and every s
 * and d entry is attached to the solid as XData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using MainFormWithIterface;
using Mrx.Plugin;

namespace DrawMethod_SS_Y_WHL
{
    public class DrawMethod_SS_Y_WHL : MainFormWithIterface.IDrawMethod
    {
        /// <summary>
        /// Pairs the handled family names with the method that draws them; here a single name maps
        /// to 绘制SS_Y_WHL.
        /// </summary>
        public (string[] familyName, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> drawMethod) DrawMethod()
        {
            return (new[] { "SS_Y_WHL" }, 绘制SS_Y_WHL);
        }

        /// <summary>
        /// Every key read below must exist in s, d or config.d, or the dictionary indexer throws
        /// KeyNotFoundException before anything is drawn.
        /// </summary>
        private void 绘制SS_Y_WHL(Dictionary<string, string> s, Dictionary<string, double> d, List<ulong> tempIds)
        {
            var config = this.config(s["族名"]);
            // 右偏角 and the P_ slopes arrive in degrees and are converted to radians. The 北偏角 values
            // are used as given and added to phi further down.
            var phi = d["右偏角"] * Math.PI / 180;
            var B1 = config.d["B1"];
            var B2 = config.d["B2"];
            var H = config.d["H"];

            var P_0 = d["P_0"] * Math.PI / 180;
            var Y_0 = d["Y_0"];
            var X_0 = d["X_0"];
            var Z_0 = d["Z_0"];
            var bearing_0 = d["北偏角_0"];

            var P_1 = d["P_1"] * Math.PI / 180;
            var Y_1 = d["Y_1"];
            var X_1 = d["X_1"];
            var Z_1 = d["Z_1"];
            var bearing_1 = d["北偏角_1"];

            var P_2 = d["P_2"] * Math.PI / 180;
            var Y_2 = d["Y_2"];
            var X_2 = d["X_2"];
            var Z_2 = d["Z_2"];
            var bearing_2 = d["北偏角_2"];

            // The slope sign follows the X direction of travel. When X grows from station 0 to 1,
            // P_0 and P_1 are negated, and P_2 depends only on the step from 1 to 2.
            if (X_1 - X_0 > 0)
            {
                P_0 = -P_0;
                P_1 = -P_1;
            }
            if (X_2 - X_1 > 0)
                P_2 = -P_2;


            // The outline lies in the local XZ plane (y = 0), and every width is divided by
            // sin(phi). With phi = 90° the widths stay as written; with phi = 30° they double. If
            // phi is a multiple of 180°, the divisor is zero and the X values become infinite.
            // Points 2 and 3 drop the outer edge by width·tan(P): for B1 = 0.5, B2 = 0.3, phi =
            // 90° and P = 2°, the width is 1.125 and z ≈ -0.1 - 0.039 = -0.139.
            var ps = new[]
            {
                new Point(0, 0, -0.1),
                new Point((B1 + B2 + 0.2 + 0.125)/Math.Sin(phi), 0, -0.1 - (B1 + B2 + 0.2 + 0.125)/Math.Sin(phi)*Math.Tan(P_0)),
                new Point((B1 + B2 + 0.2 + 0.125)/Math.Sin(phi), 0, -0.4 - (B1 + B2 + 0.2 + 0.125)/Math.Sin(phi)*Math.Tan(P_0)),
                new Point((B1 + B2 + 0.2 + 0.125 + 0.1)/Math.Sin(phi), 0, -0.4),
                new Point((B1 + B2 + 0.2 + 0.125 + 0.1)/Math.Sin(phi), 0, -0.1),
                new Point((B1 + B2 + 0.2 + 0.125)/Math.Sin(phi), 0, 0.3),
                new Point((B1 + 0.2 + 0.125)/Math.Sin(phi), 0, H),
                new Point((B1 + 0.125)/Math.Sin(phi), 0, H),
                new Point((B1 + 0.125)/Math.Sin(phi), 0, H - 0.2),
                new Point(0.125/Math.Sin(phi), 0, 0.255),
                new Point(0, 0, 0.075)
            };
            var polyline = new Polyline();
            // Zipping with a fresh zero-filled array gives every vertex a bulge of 0, so all
            // segments are straight.
            foreach (var (point, bulge) in ps.Zip(new double[ps.Length], (p, b) => (p, b)))
            {
                polyline.AddVertex(point, bulge);
            }

            polyline.SetIsClosed(true);
            var pline0 = polyline.AddPline();
            // The outline is turned about Z by bearing + phi - 90° while it still sits at the
            // origin. Only after that is it moved onto its station point.
            CCreateObject.ObjectTransform_Z(pline0, bearing_0 + phi - Math.PI / 2);
            polyline.SetNormal(new Point(X_1 - X_0, Y_1 - Y_0, Z_1 - Z_0));
            CCreateObject.ObjectMove(pline0, new Point(), new Point(X_0, Y_0, Z_0));


            ps = new[]
            {
                new Point(0, 0, -0.1),
                new Point((B1 + B2 + 0.2 + 0.125) / Math.Sin(phi), 0, -0.1 - (B1 + B2 + 0.2 + 0.125) / Math.Sin(phi) * Math.Tan(P_1)),
                new Point((B1 + B2 + 0.2 + 0.125) / Math.Sin(phi), 0, -0.4 - (B1 + B2 + 0.2 + 0.125) / Math.Sin(phi) * Math.Tan(P_1)),
                new Point((B1 + B2 + 0.2 + 0.125 + 0.1) / Math.Sin(phi), 0, -0.4),
                new Point((B1 + B2 + 0.2 + 0.125 + 0.1) / Math.Sin(phi), 0, -0.1),
                new Point((B1 + B2 + 0.2 + 0.125) / Math.Sin(phi), 0, 0.3),
                new Point((B1 + 0.2 + 0.125) / Math.Sin(phi), 0, H),
                new Point((B1 + 0.125) / Math.Sin(phi), 0, H),
                new Point((B1 + 0.125) / Math.Sin(phi), 0, H - 0.2),
                new Point(0.125 / Math.Sin(phi), 0, 0.255),
                new Point(0, 0, 0.075)
            };
            polyline = new Polyline();
            foreach (var (point, bulge) in ps.Zip(new double[ps.Length], (p, b) => (p, b)))
            {
                polyline.AddVertex(point, bulge);
            }

            polyline.SetIsClosed(true);
            var pline1 = polyline.AddPline();
            CCreateObject.ObjectTransform_Z(pline1, bearing_1 + phi - Math.PI / 2);
            polyline.SetNormal(new Point(X_2 - X_1, Y_2 - Y_1, Z_2 - Z_1));
            CCreateObject.ObjectMove(pline1, new Point(), new Point(X_1, Y_1, Z_1));


            // This third outline is identical to the first two apart from using P_2, and it is
            // placed at station 2.
            ps = new[]
            {
                new Point(0, 0, -0.1),
                new Point((B1 + B2 + 0.2 + 0.125) / Math.Sin(phi), 0, -0.1 - (B1 + B2 + 0.2 + 0.125) / Math.Sin(phi) * Math.Tan(P_2)),
                new Point((B1 + B2 + 0.2 + 0.125) / Math.Sin(phi), 0, -0.4 - (B1 + B2 + 0.2 + 0.125) / Math.Sin(phi) * Math.Tan(P_2)),
                new Point((B1 + B2 + 0.2 + 0.125 + 0.1) / Math.Sin(phi), 0, -0.4),
                new Point((B1 + B2 + 0.2 + 0.125 + 0.1) / Math.Sin(phi), 0, -0.1),
                new Point((B1 + B2 + 0.2 + 0.125) / Math.Sin(phi), 0, 0.3),
                new Point((B1 + 0.2 + 0.125) / Math.Sin(phi), 0, H),
                new Point((B1 + 0.125) / Math.Sin(phi), 0, H),
                new Point((B1 + 0.125) / Math.Sin(phi), 0, H - 0.2),
                new Point(0.125 / Math.Sin(phi), 0, 0.255),
                new Point(0, 0, 0.075)
            };
            polyline = new Polyline();
            foreach (var (point, bulge) in ps.Zip(new double[ps.Length], (p, b) => (p, b)))
            {
                polyline.AddVertex(point, bulge);
            }

            polyline.SetIsClosed(true);
            var pline2 = polyline.AddPline();
            CCreateObject.ObjectTransform_Z(pline2, bearing_2 + phi - Math.PI / 2);
            polyline.SetNormal(new Point(X_2 - X_1, Y_2 - Y_1, Z_2 - Z_1));
            CCreateObject.ObjectMove(pline2, new Point(), new Point(X_2, Y_2, Z_2));

            var pls = new[] { pline0, pline1, pline2 };
            // The loft runs through pls in array order, so the solid goes from station 0 through 1
            // to 2.
            var loftSolid = CCreateObject.LoftSolid(ref pls[0], pls.Length);
            // Once the solid exists, the temporary outlines are removed and only the loft stays in
            // the drawing.
            foreach (var pline in pls)
                CCreateObject.ObjectDelete(pline);
            foreach (var item in s)
                Tools.AddXData(loftSolid, item.Key, item.Value);
            // Numeric entries are stored as text through ToString, so their format follows the
            // current culture.
            foreach (var item in d)
                Tools.AddXData(loftSolid, item.Key, item.Value.ToString());
            // WebColorConverter parses s["color"], accepting colour names or #RRGGBB strings. Only
            // its R, G and B parts are applied to the solid.
            var color = (System.Drawing.Color)new WebColorConverter().ConvertFromString(s["color"]);
            Tools.SetObjectColor(loftSolid, color.R, color.G, color.B);
        }
    }
}
