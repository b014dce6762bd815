/*
 * Wraps the Juphoon MtcD2 doodle action functions behind one lazily created instance, each method
 * forwarding a single native call. Handles come back as long from createAction and parseAction,
 * and the other methods narrow them to UInt32 before the call.
 */
using System;
using Juphoon.Mtc;

namespace WELSAVEL.MtcSdk
{
    internal class DoodleEngine
    {

        #region Fields

        /// <summary>
        /// Holds the single instance and stays null until shared() first runs.
        /// </summary>
        private static DoodleEngine _doodleEngine;

        #endregion

        #region Methods

        /// <summary>
        /// 共有实例
        /// </summary>
        internal static DoodleEngine shared()
        {
            // Later calls return the stored instance, so every caller shares it.
            if (_doodleEngine != null)
            {
                return _doodleEngine;
            }

            _doodleEngine = new DoodleEngine();

            return _doodleEngine;
        }

        /// <summary>
        /// Private, so instances come only from shared().
        /// </summary>
        private DoodleEngine()
        {
        }

        /// <summary>
        /// 创建Action
        /// </summary>
        public long createAction()
        {
            return MtcD2.Mtc_D2CreateAction();
        }

        /// <summary>
        /// 添加Action的点
        /// </summary>
        public int addActionPosition(long action, float x, float y)
        {
            // In an unchecked context the cast keeps only the low 32 bits, e.g. 4294967297 becomes
            // 1; each method below casts the same way.
            return MtcD2.Mtc_D2AddActionPosition((UInt32)action, x, y);
        }
        /// <summary>
        /// 设置Action的参数
        /// </summary>
        public int setActionParms(long action, string parms)
        {
            return MtcD2.Mtc_D2SetActionParms((UInt32)action, parms);
        }
        /// <summary>
        /// 打印Action
        /// </summary>
        public string printAction(long action)
        {
            return MtcD2.Mtc_D2PrintAction((UInt32)action);
        }
        /// <summary>
        /// 删除Action
        /// </summary>
        public void deleteAction(long action)
        {
            // This wrapper keeps no record of handles.
            MtcD2.Mtc_D2DeleteAction((UInt32)action);
        }
        /// <summary>
        /// 解析Action
        /// </summary>
        public long parseAction(string content)
        {
            return MtcD2.Mtc_D2ParseAction(content);
        }
        /// <summary>
        /// 获取Action参数
        /// </summary>
        public string getActionParms(long action)
        {
            return MtcD2.Mtc_D2GetActionParms((UInt32)action);
        }

        /// <summary>
        /// 获取Action的Path
        /// </summary>
        public string getActionPath(long action)
        {
            return MtcD2.Mtc_D2GetActionPath((UInt32)action);
        }

        #endregion
    }
}
