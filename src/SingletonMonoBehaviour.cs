/*
 * Lazy singleton base: Instance finds the first loaded T, runs its one-time Init and caches it,
 * and logs an error when none exists. Awake reads Instance, so the first instance is initialized
 * during its Awake; any other instance logs a duplicate error and is kept.
 */
using UnityEngine;

/// <summary>
/// Singletonなクラス用の基底クラス
/// Singletonなクラスにする場合は継承するといいだろう。
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviourWithInit where T : MonoBehaviourWithInit
{
    private static T _instance;

    public static T Instance {
        get {
            if (_instance == null) {
                _instance = (T)FindObjectOfType(typeof(T));

                if (_instance == null) {
                    Debug.LogError(typeof(T) + " is nothing");
                }
                else {
                    _instance.InitIfNeeded();
                }
            }
            return _instance;
        }
    }

    protected sealed override void Awake() {
        if (this == Instance) {
            return;
        }

        Debug.LogError(typeof(T) + " is duplicated");
    }
}
