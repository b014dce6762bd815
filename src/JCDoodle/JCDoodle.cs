using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using WELSAVEL.JCTool;
using WELSAVEL.MtcSdk;
using Juphoon.Mtc;
using Newtonsoft.Json.Linq;
using System.Windows.Media;

namespace WELSAVEL.JCDoodle
{
    /// <summary>
    /// Encodes and decodes doodle actions through the shared DoodleEngine. create replaces the
    /// static instance on every call.
    /// </summary>
    public class JCDoodle
    {
        private JCDoodleCallback mDoodleCallback;
        private static JCDoodle _doodle;

        private DoodleEngine mDoodleEngine;

        private WeakReference mDoodleInteractorRef;

        public static JCDoodle create(JCDoodleCallback doodleCallback)
        {
            _doodle = new JCDoodle();
            _doodle.mDoodleCallback = doodleCallback;
            _doodle.mDoodleEngine = DoodleEngine.shared();//初始化
            return _doodle;
        }

        public static void destroy()
        {
            _doodle.mDoodleCallback = null;
            _doodle = null;
        }

        // 绑定涂鸦隔板
        public void bindDoodleInteractor(JCDoodleInteractor interactor)
        {
            // Held weakly, so binding does not keep the interactor alive. Once it is collected,
            // decoded actions are no longer forwarded to it.
            mDoodleInteractorRef = new WeakReference(interactor);
        }

        // 发送涂鸦Action
        public void generateDoodleAction(JCDoodleAction doodleAction)
        {
            // Needs create to have been given a callback; the action is passed on unchanged.
            mDoodleCallback.onDoodleActionGenerated(doodleAction);
        }

        public string stringFromDoodleAction(JCDoodleAction doodleAction)
        {
            // Null in gives null out. An action still at ACTION_INVALID is rejected with an
            // exception.
            if (doodleAction == null)
            {
                return null;
            }

            int actionType = doodleAction.actionType;
            if (actionType == JCDoodleConstants.ACTION_INVALID)
            {
                throw new Exception("please set actionType and other parameters first!");
            }

            JObject parms = new JObject();

            try
            {
                // "act_type"
                parms.Add(MtcDoodle.MtcDoodleActionTypeKey, actionType);

                // "id"

                if (!string.IsNullOrEmpty(doodleAction.userId))
                {
                    parms.Add(MtcDoodle.MtcDoodleUserUriKey, doodleAction.userId);
                }

                // "page_id"
                parms.Add(MtcDoodle.MtcDoodlePageIdKey, doodleAction.pageId);

                JObject brush = new JObject();

                // "color", 16进制 0xffff0000
                if (doodleAction.paintColor != Colors.Transparent)
                {
                    // Transparent means no colour, so the key is left out; the decoder turns a
                    // missing colour back into Transparent.
                    brush.Add(MtcDoodle.MtcDoodleColorKey, JCUtils.ColorToUint(doodleAction.paintColor));
                }

                // "width", uint类型
                if (doodleAction.paintStrokeWidth > 0)
                {
                    // A width of zero or less is left out and decodes as 0.
                    brush.Add(MtcDoodle.MtcDoodleWidthKey, doodleAction.paintStrokeWidth);
                }

                // The decoder reads brush without checking for it, so it is always added, even
                // when empty.
                parms.Add(MtcDoodle.MtcDoodleBrushKey, brush);

                JObject ct = new JObject();

                if (actionType == JCDoodleConstants.ACTION_STICKER)
                {
                    JObject sticker = new JObject();
                    sticker.Add("emoji_unicode", doodleAction.stickerUnicode);
                    sticker.Add("name", doodleAction.stickerName);
                    sticker.Add("x", doodleAction.stickerX);
                    sticker.Add("y", doodleAction.stickerY);
                    sticker.Add("width", doodleAction.stickerWidth);
                    sticker.Add("height", doodleAction.stickerHeight);
                    sticker.Add("rotate", doodleAction.stickerRotate);

                    // Sticker fields are serialized to a JSON string nested inside content, which
                    // is itself sent as a string. doodleActionFromString parses both layers in the
                    // same order.
                    ct.Add("sticker_content", sticker.ToString());
                    ct.Add("sticker_user_define", doodleAction.userDefine);

                    parms.Add(MtcDoodle.MtcDoodleContentKey, ct.ToString());
                }
                else
                {
                    if (!string.IsNullOrEmpty(doodleAction.userDefine))
                    {
                        // For other types, userDefine is sent verbatim as content and left out
                        // when empty.
                        parms.Add(MtcDoodle.MtcDoodleContentKey, doodleAction.userDefine);
                    }
                }

            }
            catch (Exception e)
            {
                e.ToString();
            }

            // Native action handle. It is released with deleteAction only after printAction has
            // copied the result out.
            long doodleActionPtr = mDoodleEngine.createAction();//创建Action
            mDoodleEngine.setActionParms(doodleActionPtr, parms.ToString());

            List<List<string>> intervalPointList = doodleAction.intervalPointList;
            if (intervalPointList != null && intervalPointList.Count != 0)
            {
                foreach (List<string> touchInfoList in intervalPointList)
                {
                    // Each point is [interval, x, y] and needs at least three items; only x and y
                    // reach the engine. float.Parse uses the current culture, matching the
                    // ToString in Builder.addActionPoint on the same machine.
                    mDoodleEngine.addActionPosition(doodleActionPtr, float.Parse(touchInfoList[1]), float.Parse(touchInfoList[2]));//添加坐标信息
                }
            }

            string doodleActionData = mDoodleEngine.printAction(doodleActionPtr);//生成数据
            JCLog.info("Doodle", "stringFromDoodleAction: " + doodleActionData + " parms:" + parms.ToString());
            mDoodleEngine.deleteAction(doodleActionPtr);

            return doodleActionData;
        }

        public JCDoodleAction doodleActionFromString(string doodleActionData)
        {

            if (!string.IsNullOrEmpty(doodleActionData))
            {
                try
                {
                    long doodleActionPtr = mDoodleEngine.parseAction(doodleActionData);
                    string actionInfo = mDoodleEngine.getActionParms(doodleActionPtr);
                    JObject actionInfoJson = JObject.Parse(actionInfo);
                    JCLog.info("Doodle", "stringFromDoodleAction: " + doodleActionData + " actionInfo:" + actionInfo);
                    // act_type and page_id must be present, since the (int) casts throw on a
                    // missing key.
                    int actionType = (int)actionInfoJson[MtcDoodle.MtcDoodleActionTypeKey];
                    JCDoodleAction.Builder builder = new JCDoodleAction.Builder(actionType);

                    // "page_id"
                    int pageId = (int)actionInfoJson[MtcDoodle.MtcDoodlePageIdKey];
                    builder.pageId(pageId);

                    // "id"
                    string userId = (string)actionInfoJson[MtcDoodle.MtcDoodleUserUriKey];
                    builder.userId(userId);

                    // "brush"
                    JObject brush = (JObject)actionInfoJson[MtcDoodle.MtcDoodleBrushKey];

                    // "width", uint类型
                    float width = (float?)brush[MtcDoodle.MtcDoodleWidthKey] ?? 0;
                    // A missing width or colour decodes to 0 or Transparent, the same values the
                    // encoder leaves out.
                    builder.paintStrokeWidth(width);

                    // "color", 16进制 0xffff0000
                    uint? color = (uint?)brush[MtcDoodle.MtcDoodleColorKey];
                    Color painColor = color.HasValue ? JCUtils.ColorFromUint(color.Value) : Colors.Transparent;
                    builder.paintColor(painColor);

                    switch (actionType)
                    {
                        case JCDoodleConstants.ACTION_DRAW:
                        case JCDoodleConstants.ACTION_ERASER:

                            // Only draw and eraser carry a path. Each entry is [timestamp, x, y],
                            // kept as strings.
                            JArray path = JArray.Parse(mDoodleEngine.getActionPath(doodleActionPtr));
                            for (int i = 0; i < path.Count; i++)
                            {
                                JArray pointInfoArray = (JArray)path[i];
                                string timestamp = (string)pointInfoArray[0];
                                string x = (string)pointInfoArray[1];
                                string y = (string)pointInfoArray[2];
                                builder.addActionPoint(timestamp, x, y);
                            }

                            break;

                        case JCDoodleConstants.ACTION_STICKER:
                            string content = (string)actionInfoJson[MtcDoodle.MtcDoodleContentKey];
                            if (!string.IsNullOrEmpty(content))
                            {
                                JObject ct = JObject.Parse(content);
                                JObject sticker = JObject.Parse((string)ct["sticker_content"]);
                                builder.stickerUnicode((string)sticker["emoji_unicode"]);
                                builder.stickerName((string)sticker["name"]);
                                builder.stickerX((float)sticker["x"]);
                                builder.stickerY((float)sticker["y"]);
                                builder.stickerWidth((float)sticker["width"]);
                                builder.stickerHeight((float)sticker["height"]);
                                builder.stickerRotate((int)sticker["rotate"]);
                                builder.userDefine((string)ct["sticker_user_define"]);
                            }

                            break;
                        default:
                            // Every other type, ACTION_EXTRA_BASE values included, keeps content
                            // as userDefine. Draw and eraser do not read content at all.
                            builder.userDefine((string)actionInfoJson[MtcDoodle.MtcDoodleContentKey]);
                            break;
                    }
                    mDoodleEngine.deleteAction(doodleActionPtr);

                    JCDoodleAction doodleAction = builder.build();
                    // The bound interactor, if still alive, is told synchronously before the
                    // action is returned.
                    var doodleInteractor = getDoodleInteractor();
                    if (doodleInteractor != null)
                    {
                        doodleInteractor.onDoodleReceived(doodleAction);
                    }

                    return doodleAction;

                }
                catch (Exception)
                {
                    throw;
                }
            }
            else
            {
                // Empty or null input gives an ACTION_INVALID action, not null.
                return new JCDoodleAction.Builder(JCDoodleConstants.ACTION_INVALID).build();
            }
        }

        private JCDoodleInteractor getDoodleInteractor()
        {
            if (mDoodleInteractorRef != null)
            {
                return mDoodleInteractorRef.Target as JCDoodleInteractor;
            }

            return null;
        }
    }

    /// <summary>
    /// Snapshot of one doodle action, produced by Builder and exposed through read-only properties.
    /// </summary>
    public class JCDoodleAction
    {

        private JCDoodleAction(Builder builder)
        {
            _actionType = builder._actionType;
            _userId = builder._userId;
            _pageId = builder._pageId;
            _paintColor = builder._paintColor;
            _paintStrokeWidth = builder._paintStrokeWidth;
            // The point list is shared, not copied, so points added to the builder after build
            // also appear in this action.
            _intervalPointList = builder._intervalPointList;
            _stickerUnicode = builder._stickerUnicode;
            _stickerName = builder._stickerName;
            _stickerX = builder._stickerX;
            _stickerY = builder._stickerY;
            _stickerWidth = builder._stickerWidth;
            _stickerHeight = builder._stickerHeight;
            _stickerRotate = builder._stickerRotate;
            _userDefine = builder._userDefine;
        }

        private string _userId;
        private int _actionType;
        private int _pageId;
        private Color _paintColor;
        private float _paintStrokeWidth;
        private List<List<string>> _intervalPointList;
        private string _stickerUnicode;
        private string _stickerName;
        private float _stickerX;
        private float _stickerY;
        private float _stickerWidth;
        private float _stickerHeight;
        private int _stickerRotate;
        private string _userDefine;

        public string userId { get { return _userId; } }
        public int actionType { get { return _actionType; } }
        public int pageId { get { return _pageId; } }
        public Color paintColor { get { return _paintColor; } }
        public float paintStrokeWidth { get { return _paintStrokeWidth; } }
        public List<List<string>> intervalPointList { get { return _intervalPointList; } }
        public string stickerUnicode { get { return _stickerUnicode; } }
        public string stickerName { get { return _stickerName; } }
        public float stickerX { get { return _stickerX; } }
        public float stickerY { get { return _stickerY; } }
        public float stickerWidth { get { return _stickerWidth; } }
        public float stickerHeight { get { return _stickerHeight; } }
        public int stickerRotate { get { return _stickerRotate; } }
        public string userDefine { get { return _userDefine; } }

        public class Builder
        {
            internal int _actionType;
            internal string _userId;
            internal int _pageId;
            /// <summary>
            /// Transparent stands for no colour, so the encoder leaves the colour out unless one is
            /// set.
            /// </summary>
            internal Color _paintColor = Colors.Transparent;
            internal float _paintStrokeWidth;
            internal List<List<string>> _intervalPointList;
            internal string _stickerUnicode;
            internal string _stickerName;
            internal float _stickerX;
            internal float _stickerY;
            internal float _stickerWidth;
            internal float _stickerHeight;
            internal int _stickerRotate;
            internal string _userDefine;

            /// <summary>
            /// 根据actionType
            /// </summary>
            /// <param name="actionType">JCDoodleConstants 中的 ACTION_ 值</param>
            public Builder(int actionType)
            {
                _actionType = actionType;
                // Always non-null, so built actions carry an empty list rather than null.
                _intervalPointList = new List<List<string>>();
            }

            public Builder userId(string userId)
            {
                _userId = userId;
                return this;
            }

            public Builder pageId(int pageId)
            {
                _pageId = pageId;
                return this;
            }

            public Builder paintColor(Color paintColor)
            {
                _paintColor = paintColor;
                return this;
            }

            public Builder paintStrokeWidth(float paintStrokeWidth)
            {
                _paintStrokeWidth = paintStrokeWidth;
                return this;
            }

            public Builder addActionPoint(int interval, float x, float y)
            {
                List<string> actionPoint = new List<string>();
                // Numbers are stored as strings in the current culture. For example,
                // addActionPoint(16, 1.5f, 2f) gives ["16", "1.5", "2"] where '.' is the decimal
                // separator.
                actionPoint.Add(interval.ToString());
                actionPoint.Add(x.ToString());
                actionPoint.Add(y.ToString());

                _intervalPointList.Add(actionPoint);
                return this;
            }

            public Builder addActionPoint(string interval,string x,string y)
            {
                List<string> actionPoint = new List<string>();
                actionPoint.Add(interval);
                actionPoint.Add(x);
                actionPoint.Add(y);
                _intervalPointList.Add(actionPoint);
                return this;
            }

            public Builder stickerUnicode(string stickerUnicode)
            {
                _stickerUnicode = stickerUnicode;
                return this;
            }

            public Builder stickerName(string stickerName)
            {
                _stickerName = stickerName;
                return this;
            }

            public Builder stickerX(float stickerX)
            {
                _stickerX = stickerX;
                return this;
            }

            public Builder stickerY(float stickerY)
            {
                _stickerY = stickerY;
                return this;
            }

            public Builder stickerWidth(float stickerWidth)
            {
                _stickerWidth = stickerWidth;
                return this;
            }

            public Builder stickerHeight(float stickerHeight)
            {
                _stickerHeight = stickerHeight;
                return this;
            }

            public Builder stickerRotate(int stickerRotate)
            {
                _stickerRotate = stickerRotate;
                return this;
            }

            public Builder userDefine(string userDefine)
            {
                _userDefine = userDefine;
                return this;
            }

            public JCDoodleAction build()
            {
                return new JCDoodleAction(this);
            }
        }
    }

    public class JCDoodleConstants
    {
        public const string DATA_TYPE_DOODLE = "DATA_TYPE_DOODLE";

        public const int ACTION_START = 0x0100;      // 开始涂鸦
        /// <summary>
        /// Lies just below the 0x0100 action range, so it cannot equal a real action.
        /// </summary>
        public const int ACTION_INVALID = 0x00ff;    // 默认无效值

        public const int ACTION_STOP = 0x0101;
        public const int ACTION_UNDO = 0x0102;
        public const int ACTION_CLEAR = 0x0103;
        public const int ACTION_DRAW = 0x0104;
        public const int ACTION_ERASER = 0x0105;
        public const int ACTION_STICKER = 0x0106;
        public const int ACTION_SELECT_PAGE = 0x0107;
        public const int ACTION_FETCH = 0x0108;
        public const int ACTION_REQUEST = 0x0109;
        public const int ACTION_RESPONSE = 0x010A;

        public const int ACTION_EXTRA_BASE = 0x0200;

        // Json key of ACTION content
        internal const string KEY_STICKER_CONTENT = "sticker_content";
        /// <summary>
        /// The encoder and decoder spell these keys as literals, so keep both in step with these
        /// values.
        /// </summary>
        internal const string KEY_STICKER_USER_DEFINE = "sticker_user_define";
        internal const string KEY_CUSTOM_STICKER_EMOJI_UNICODE = "emoji_unicode";
        internal const string KEY_CUSTOM_STICKER_NAME = "name";
        internal const string KEY_CUSTOM_STICKER_X = "x";
        internal const string KEY_CUSTOM_STICKER_Y = "y";
        internal const string KEY_CUSTOM_STICKER_WIDTH = "width";
        internal const string KEY_CUSTOM_STICKER_HEIGHT = "height";
        internal const string KEY_CUSTOM_STICKER_ROTATE = "rotate";
    }
}
