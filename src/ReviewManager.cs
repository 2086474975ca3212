/*
 * Singleton that exposes through a read-only property whether in-app review is possible, and holds
 * per-platform IDs set in the inspector; Init only calls the base.
 */
using UnityEngine;

/// <inheritdoc cref="SingletonMonoBehaviour{T}"/>
public class ReviewManager : SingletonMonoBehaviour<ReviewManager>
{
    /// <summary>
    /// App内レビューが可能な場合True
    /// </summary>
    private bool _canReviewInApp;
    [SerializeField, Header("-----各OSのID-----")] private int _iosID = 0;
    [SerializeField] private string _androidID = "YOUR_ANDROID_APP_ID";

    public bool CanReviewInApp => _canReviewInApp;

    protected override void Init()
    {
        base.Init();
    }

    public void RequestReview()
    {
    }
}
