/*
 * Keeps one lazily created JCConfig whose Call member is built on the first create(); destory()
 * clears both, so the next create() builds fresh instances.
 */
namespace WELSAVEL.JCConfig
{
    public class JCConfig
    {
        private static JCConfig sConfig;
        public Call call;

        public static JCConfig create()
        {
            if (sConfig == null)
            {
                sConfig = new JCConfig();
                sConfig.init();
            }

            return sConfig;
        }

        private void init()
        {
            call = new Call();
        }

        public static void destory()
        {
            sConfig.call = null;
            sConfig = null;
        }
    }
}
