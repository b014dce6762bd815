// Stand-in for the vendor's SDK and service (Juphoon.Mtc): MtcD2, written from the callers in src/.
// It holds only the members that src/ calls: doodle actions by handle (params JSON and points, each
// point with its time offset from the action's creation), printed to one JSON text and parsed back.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json.Linq;

namespace Juphoon.Mtc
{
    public static partial class MtcD2
    {
        /// <summary>A doodle action: its params and its path [[t, x, y], …].</summary>
        private class D2Action
        {
            internal JObject parms = new JObject();
            internal JArray path = new JArray();
            internal Stopwatch clock = Stopwatch.StartNew();
        }

        // Keys of the printed text
        private const string PARMS = "parms";
        private const string PATH = "path";

        private static readonly Dictionary<uint, D2Action> _actions = new Dictionary<uint, D2Action>();
        private static uint _lastHandle;

        private static D2Action find(uint action)
        {
            lock (_actions)
            {
                D2Action found;
                return _actions.TryGetValue(action, out found) ? found : null;
            }
        }

        private static uint add(D2Action action)
        {
            lock (_actions)
            {
                _actions[++_lastHandle] = action;
                return _lastHandle;
            }
        }

        public static uint Mtc_D2CreateAction()
        {
            return add(new D2Action());
        }

        public static int Mtc_D2AddActionPosition(uint action, float x, float y)
        {
            D2Action found = find(action);
            if (found == null)
            {
                return Mtc.ZFAILED;
            }
            found.path.Add(new JArray(found.clock.ElapsedMilliseconds, x, y));
            return Mtc.ZOK;
        }

        public static int Mtc_D2DeleteAction(uint action)
        {
            lock (_actions)
            {
                return _actions.Remove(action) ? Mtc.ZOK : Mtc.ZFAILED;
            }
        }

        public static string Mtc_D2GetActionParms(uint action)
        {
            D2Action found = find(action);
            return found == null ? null : found.parms.ToString(Newtonsoft.Json.Formatting.None);
        }

        public static string Mtc_D2GetActionPath(uint action)
        {
            D2Action found = find(action);
            return found == null ? null : found.path.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>Reads a printed action into a new handle; ZINVALIDID when the text is not one.</summary>
        public static uint Mtc_D2ParseAction(string text)
        {
            try
            {
                JObject printed = JObject.Parse(text);
                D2Action action = new D2Action { parms = (JObject)printed[PARMS], path = (JArray)printed[PATH] };
                foreach (JToken point in action.path)
                {
                    if (((JArray)point).Count != 3)
                    {
                        return Mtc.ZINVALIDID;
                    }
                    point.ToObject<float[]>();
                }
                return action.parms == null ? Mtc.ZINVALIDID : add(action);
            }
            catch (Exception)
            {
                return Mtc.ZINVALIDID;
            }
        }

        public static string Mtc_D2PrintAction(uint action)
        {
            D2Action found = find(action);
            if (found == null)
            {
                return null;
            }
            JObject printed = new JObject();
            printed[PARMS] = found.parms;
            printed[PATH] = found.path;
            return printed.ToString(Newtonsoft.Json.Formatting.None);
        }

        public static int Mtc_D2SetActionParms(uint action, string parms)
        {
            D2Action found = find(action);
            if (found == null)
            {
                return Mtc.ZFAILED;
            }
            try
            {
                found.parms = JObject.Parse(parms);
            }
            catch (Exception)
            {
                return Mtc.ZFAILED;
            }
            return Mtc.ZOK;
        }
    }
}
