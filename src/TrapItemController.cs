/*
 * A trap icon that springs by itself after 10 seconds of non-battle time unless it is clicked
 * first. A click plays child 2, the disarm animation; springing plays child 1 and tells the parent
 * DropItemController to add a trap. Either way, the object is destroyed after 60% of that
 * animation's length.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TrapItemController : MonoBehaviour, IPointerClickHandler  {
    private float currentTime;
    private float delayTime = 10;

	// Update is called once per frame
	void Update () {

        // The countdown pauses during a battle and continues afterwards from where it stopped.
        if (GameData.instance.stateData.isBattle)
        {
            return;
        }

        currentTime += Time.deltaTime;
        if (delayTime < currentTime)
        {
            TimeOver();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Disarmed: no more Update, so the trap can't spring before the delayed Destroy.
        enabled = false;
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(true);

        // For example, a 1 s clip means removal after 0.6 s.
        float animationTime = transform.GetChild(2).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
        Destroy(this.gameObject, animationTime * 0.6f);
        GlobalData.effectSound = EFFECTSOUND.TRAPDEL;
    }
      

    public void TimeOver()
    {
        // Sprung once: no more Update until the delayed Destroy.
        enabled = false;
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
        transform.parent.GetComponent<DropItemController>().AddTrap();

        float animationTime = transform.GetChild(1).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
        Destroy(this.gameObject, animationTime * 0.6f);
        GlobalData.effectSound = EFFECTSOUND.TRAP;
    }

}
