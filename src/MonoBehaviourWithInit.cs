/*
 * Gives non-singleton MonoBehaviours a one-time Init: InitIfNeeded runs the virtual Init only on
 * its first call.
 */
using UnityEngine;

/// <summary>
/// シングルトンでなくても、Initが使いたい場合に使用
/// </summary>
public class MonoBehaviourWithInit : MonoBehaviour
{
    private bool _isInitialized = false;
    public void InitIfNeeded() {
        if (_isInitialized) {
            return;
        }

        Init();
        _isInitialized = true;
    }

    protected virtual void Init() {
    }

    protected virtual void Awake() {
    }
}
