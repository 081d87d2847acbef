using System;

namespace NewLogic.ad {
    /// <summary>
    /// Callbacks of one ad show; each gets the ad's code id.
    /// </summary>
    public class AdShowListener {
        public Action<string> onCompleteListener;
        public Action<string> onCloseListener;
        public Action<string> onDissmissListener;
        public Action<string, string> onErrorListener;
    }
}
