/*
 * Plays a flying-key scene. BackUpGameObjectState spawns a fresh key from Resources, page 1 runs
 * the fire effects and the key's animation, and page 2 freezes both and shows MUSHI_AMI.
 * RestoreGameObject destroys the spawned key.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint30 : HintBase
{
    private GameObject m_FlyingKeyObj;
    private Animator m_FlyingKeyAnimator;

    protected override void BackUpGameObjectState()
    {
        // Clears FlyingKey-tagged objects first so repeated setup does not pile up keys; Destroy
        // takes effect at the end of the frame.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("FlyingKey");
        for (int i = 0 ; i < objs.Length ; i++) {
            Destroy(objs[i]);
        }


        m_FlyingKeyObj = Instantiate(Resources.Load("Original/Hint_flyingKey")) as GameObject;
        // The instance has no parent, so this localPosition is also its world position.
        m_FlyingKeyObj.transform.localPosition = new Vector3(-0.34f, 16.0f, 1.3f);

        m_FlyingKeyAnimator = m_FlyingKeyObj.GetComponent<Animator>();
    }

    protected override void SetObjectState()
    {
        switch(m_PageNo+1)
        {
            case 1:
                GameObject[] objs = GameObject.FindGameObjectsWithTag("EFFFire");
                for (int i = 0 ; i < objs.Length ; i++) {
                    // Each EFFFire object needs a child named Fire with a ParticleSystem on it.
                    objs[i].transform.Find("Fire").GetComponent<ParticleSystem>().Play();
                }

                m_FlyingKeyAnimator.SetBool("Stop", false);
                break;
            case 2:
                GameObject[] objs2 = GameObject.FindGameObjectsWithTag("EFFFire");
                for (int i = 0 ; i < objs2.Length ; i++) {
                    // Pause keeps the particles frozen where they are, and page 1 resumes them
                    // with Play.
                    objs2[i].transform.Find("Fire").GetComponent<ParticleSystem>().Pause();
                }
                m_FlyingKeyAnimator.SetBool("Stop", true);

                DispHintItemInfo dispHintItemInfo = new DispHintItemInfo(Const.Item.MUSHI_AMI, new Vector3(0.0352f, -0.0062f, 0.0f), new Vector3(0.0f, 180.0f, 0.0f), new Vector3(0.7f, 0.7f, 0.7f));
                GameObject.FindWithTag("ItemController").SendMessage("DispHintItem", dispHintItemInfo);

                break;
        }
    }

    protected override void RestoreGameObject()
    {
        // Unity's null check also covers a key that was already destroyed or never spawned.
        if(m_FlyingKeyObj != null)
        {
            Destroy(m_FlyingKeyObj);
        }
    }
}
