// Stands in for the ad SDK wrapper's callback interface: the result of one rewarded-video attempt.
public interface AdStatusCallback
{
    void onVideoAdWatched(VideoResult result);
    void onVideoFailed();
}
