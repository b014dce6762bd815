/*
 * Holds the state of one file transfer that JCStorage creates and updates, and that callbacks
 * read. Its fields are internal so only that assembly writes them, and its public properties only
 * read them.
 */
using System;

namespace WELSAVEL.JCStorage
{
    /// <summary>
    /// 文件传输状态信息
    /// </summary>
    public class JCStorageItem
    {
        /// <summary>
        /// Backing fields are filled by uploadFile or downloadFile and then changed by engine
        /// notifies.
        /// </summary>
        internal String _fileId;
        internal String _uri;
        internal String _path;
        internal JCStorageItemDirection _direction;
        internal JCStorageItemState _state;
        internal JCStorageReason _error ;
        internal int _progress;
        /// <summary>
        /// Session id from dealFile, used when cancelling; separate from the cookie that keys
        /// tracking.
        /// </summary>
        internal int sessId;
        /// <summary>
        /// Engine cookie that matches this item to storage notifies.
        /// </summary>
        internal int _cookie;

        /// <summary>
        /// 本地生成唯一标志
        /// </summary>
        public String fileId
        {
            get { return _fileId; }
        }
        /// <summary>
        /// 发送OK后服务器返回的uri
        /// </summary>
        public String uri
        {
            get { return _uri; }
        }
        /// <summary>
        /// 本地文件地址
        /// </summary>
        public String path
        {
            get { return _path; }
        }
        /// <summary>
        /// 文件传输状态方向
        /// </summary>
        public JCStorageItemDirection direction
        {
            get { return _direction; }
        }
        /// <summary>
        /// 文件传输状态
        /// </summary>
        public JCStorageItemState state
        {
            get { return _state; }
        }
        /// <summary>
        /// 文件传输错误原因
        /// </summary>
        public JCStorageReason error
        {
            get { return _error; }
        }
        /// <summary>
        /// 传输进度
        /// </summary>
        public int progress
        {
            get { return _progress; }
        }
        /// <summary>
        /// Same value JCStorage uses as the key for this transfer while it is in flight.
        /// </summary>
        public int cookie
        {
            get { return _cookie; }
        }
    }
}
