// A plain stand-in of the Wind rewarded-video ad SDK, with no network and no ads shown: every load
// succeeds at once and makes its placement ready; playing an ad reports its start, end and close,
// with the ad watched to its end.
using System.Collections.Generic;

namespace Wind.Advertisements {
    public static class Advertisement {
        public static void RequestPermission() {
        }

        public static void Init(string appId, string appKey, bool debug) {
        }
    }

    public class Error {
    }

    public class RewardInfo {
        // Whether the ad was watched to its end; only then is the reward earned.
        public bool isComplete;
    }

    public class WindRewardVideoAdvertisement {
        public delegate void OnAdLoadSuccess_Delegate(string placementId);
        public delegate void OnAdLoadFailed_Delegate(string placementId, Error error);
        public delegate void OnAdPlay_Delegate(string placementId);
        public delegate void OnAdClicked_Delegate(string placementId);
        public delegate void OnAdClosed_Delegate(string placementId, RewardInfo info);
        public delegate void OnAdVideoPlayEnd_Delegate(string placementId);
        public delegate void OnAdPlayFailed_Delegate(string placementId, Error error);

        private static readonly WindRewardVideoAdvertisement instance = new WindRewardVideoAdvertisement();
        private readonly HashSet<string> ready = new HashSet<string>();
        private OnAdLoadSuccess_Delegate loadSuccess;
        private OnAdPlay_Delegate play;
        private OnAdVideoPlayEnd_Delegate videoPlayEnd;
        private OnAdClosed_Delegate closed;

        public static WindRewardVideoAdvertisement Instance() {
            return instance;
        }

        public void SetAdLoadSuccessListener(OnAdLoadSuccess_Delegate listener) {
            loadSuccess = listener;
        }

        public void SetAdPlayListener(OnAdPlay_Delegate listener) {
            play = listener;
        }

        public void SetAdVideoPlayEndListener(OnAdVideoPlayEnd_Delegate listener) {
            videoPlayEnd = listener;
        }

        public void SetAdClosedListener(OnAdClosed_Delegate listener) {
            closed = listener;
        }

        // Never called here: a load never fails, no one clicks an ad, and a play never fails.
        public void SetAdLoadFailedListener(OnAdLoadFailed_Delegate listener) {
        }

        public void SetAdClickedListener(OnAdClicked_Delegate listener) {
        }

        public void SetAdPlayFailedListener(OnAdPlayFailed_Delegate listener) {
        }

        public void LoadRequest(string placementId) {
            ready.Add(placementId);
            loadSuccess?.Invoke(placementId);
        }

        public bool Ready(string placementId) {
            return ready.Contains(placementId);
        }

        /// <summary>
        /// The placement is not ready again until the next load.
        /// </summary>
        public void PlayAd(string placementId) {
            ready.Remove(placementId);
            play?.Invoke(placementId);
            videoPlayEnd?.Invoke(placementId);
            closed?.Invoke(placementId, new RewardInfo { isComplete = true });
        }
    }
}
