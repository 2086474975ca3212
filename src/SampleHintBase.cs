using UnityEngine;

/// <summary>
/// ヒント画面のサンプルスクリプト
/// </summary>
public class SampleHintBase : MonoBehaviour {
}
