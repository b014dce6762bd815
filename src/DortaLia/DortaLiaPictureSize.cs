namespace WELSAVEL.DortaLia
{
    public enum DortaLiaPictureSize
    {
        /**
         * 无效类型 
         */
        None = 0,

        /**
         * 缩略图
         * 
         * 长宽均不超过 140 px
         */
        Min = 1,

        /**
         * 小图 
         * 
         * 长宽均不超过 320 px
         */
        Small = 2,

        /**
         * 大图 
         * 
         * 长宽均不超过 640 px
         */
        Large = 3,

        /**
         * 最大图片
         * 
         * 长宽均不超过 1280 px
         */
        Max = 4
    }
}
