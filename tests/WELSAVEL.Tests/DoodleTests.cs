/*
 * Checks that a doodle action built from JSON params and points prints to text and parses back
 * with the same params and coordinates. The action goes through DoodleEngine's calls in order:
 * create, set params, add positions, print, delete, parse, read back. It is read as
 * doodleActionFromString would read it.
 */
using System.Collections.Generic;
using Juphoon.Mtc;
using Newtonsoft.Json.Linq;
using WELSAVEL.MtcSdk;
using Xunit;

namespace WELSAVEL.Tests
{
    /// <summary>
    /// JCDoodleAction holds a WPF Color and does not load here: these drive DoodleEngine with the
    /// params and points JCDoodle.stringFromDoodleAction builds and read them back as doodleActionFromString does.
    /// </summary>
    public class DoodleTests
    {
        private static readonly DoodleEngine engine = DoodleEngine.shared();

        /// <summary>A draw action's params as stringFromDoodleAction builds them.</summary>
        private static JObject drawParms()
        {
            JObject brush = new JObject();
            // The colour is added as a uint so that it reads back as the same unsigned value,
            // which the test checks after parsing.
            brush.Add(MtcDoodle.MtcDoodleColorKey, 0xffff0000u);
            brush.Add(MtcDoodle.MtcDoodleWidthKey, 2.5f);
            JObject parms = new JObject();
            parms.Add(MtcDoodle.MtcDoodleActionTypeKey, 0x0104);
            parms.Add(MtcDoodle.MtcDoodleUserUriKey, "doodle-user");
            parms.Add(MtcDoodle.MtcDoodlePageIdKey, 3);
            parms.Add(MtcDoodle.MtcDoodleBrushKey, brush);
            parms.Add(MtcDoodle.MtcDoodleContentKey, "user-define");
            return parms;
        }

        [Fact]
        public void actionPrintedAndParsedBackKeepsParmsAndPoints()
        {
            JObject parms = drawParms();
            // The first entry of each point is never passed in; only the x and y strings are
            // parsed to floats, and the engine supplies its own times.
            List<List<string>> points = new List<List<string>>
            {
                new List<string> { "0", "10.5", "20.25" },
                new List<string> { "16", "11", "-3" },
            };
            long action = engine.createAction();
            Assert.Equal(Mtc.ZOK, engine.setActionParms(action, parms.ToString()));
            foreach (List<string> point in points)
            {
                Assert.Equal(Mtc.ZOK, engine.addActionPosition(action, float.Parse(point[1]), float.Parse(point[2])));
            }
            string text = engine.printAction(action);
            // After deleteAction, printAction on the same handle returns null.
            engine.deleteAction(action);
            Assert.Null(engine.printAction(action));

            long parsed = engine.parseAction(text);
            JObject back = JObject.Parse(engine.getActionParms(parsed));
            // The parsed params must be structurally equal to the params that were set, including
            // the nested brush object.
            Assert.True(JToken.DeepEquals(parms, back));
            Assert.Equal(0xffff0000u, (uint)back[MtcDoodle.MtcDoodleBrushKey][MtcDoodle.MtcDoodleColorKey]);
            JArray path = JArray.Parse(engine.getActionPath(parsed));
            Assert.Equal(points.Count, path.Count);
            long last = 0;
            for (int i = 0; i < path.Count; i++)
            {
                // Path times come from the engine and must not decrease from one point to the
                // next.
                long time = long.Parse((string)path[i][0]);
                Assert.True(time >= last);
                last = time;
                // Coordinates are compared as strings, so the path must print them as given: "11"
                // stays "11" and "10.5" stays "10.5".
                Assert.Equal(points[i][1], (string)path[i][1]);
                Assert.Equal(points[i][2], (string)path[i][2]);
            }
        }

    }
}
