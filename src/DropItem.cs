/*
 * A dropped item on the search screen that wanders around its spawn point until it is clicked.
 * Clicking a fixed item asks the parent DropItemController whether the bag can take it. If it can,
 * the item is added, flies to the bag icon, triggers the bag animation and fades out before
 * destroying itself. Non-fixed items are destroyed at once on click. aniState drives Update: 0
 * wanders, 1 flies to the bag, 2 fades, and 3 waits for Destroy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class DropItem : MonoBehaviour, IPointerClickHandler  {
	public int dropItemIndex;
	public bool isFixed;
    // 0 : Move, 1 : Insert, 2 : fadeOut
    private int aniState;
	private float speed = 10;
    private float alphaColor;
    private Vector3 firstPos;
    private Vector3 movePos;
    // Use this for initialization
    void Start () {
        aniState = 0;
        firstPos = transform.localPosition;
        // The first target is a random point within ±50 units of the spawn point on each axis; z
        // stays 0 because movePos starts as the zero vector.
        movePos.x = firstPos.x + Random.Range(-50f, 50f);
        movePos.y = firstPos.y + Random.Range(-50f, 50f);
    }
	
	// Update is called once per frame
	void Update () {
        if (aniState == 0)
        {
            // New targets are chosen around the original spawn point, not the current position, so
            // the item stays inside that 100 by 100 square.
            if (Vector3.Distance(transform.localPosition, movePos) < 1.0f)
            {
                movePos.x = firstPos.x + Random.Range(-50f, 50f);
                movePos.y = firstPos.y + Random.Range(-50f, 50f);
            }
            else
            {
                float step = speed * Time.deltaTime; // calculate distance to move
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, movePos, step);
            }
        }
        else if (aniState == 1)
        {
            // This state uses world position rather than localPosition, because OnPointerClick
            // fills movePos from the bag icon's position. At 4000 units per second the flight
            // takes only a few frames.
            if (Vector3.Distance(transform.position, movePos) < 1.0f)
            {
                alphaColor = 1.0f;
                transform.parent.GetComponent<DropItemController>().ShowBagAnimation();
                aniState = 2;
            }
            else
            {
                float step = 4000 * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, movePos, step);
            }
        }
        else if (aniState == 2)
        {
            // Alpha drops by 10 per second from 1.0, so the fade lasts about 0.1 s. Only child 1's
            // Image fades.
            alphaColor -= 10 * Time.deltaTime;
            if (alphaColor < 0)
            {
                GameObject.Destroy(this.gameObject);
                // State 3 matches no branch, so later Updates do nothing until Destroy takes
                // effect.
                aniState = 3;
            }
            else
            {
                Color tempColor = transform.GetChild(1).GetComponent<Image>().color;
                tempColor.a = alphaColor;
                transform.GetChild(1).GetComponent<Image>().color = tempColor;
            }
        }
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (isFixed)
		{
			// Item 184 never goes to the bag: clicking it shows an interstitial ad and removes the
			// icon.
			if (dropItemIndex == 184)
			{
				transform.parent.GetComponent<DropItemController>().ShowInterstitial();
				Destroy(this.gameObject);
			}
			else if (transform.parent.GetComponent<DropItemController>().IsBagItem(dropItemIndex))
			{
				transform.parent.GetComponent<DropItemController>().AddBagItem(dropItemIndex);

				// Hides children 0 and 2, where child 2 is the rare marker that CreateDropItem
				// enables, leaving child 1, the image that fades.
				transform.GetChild(0).gameObject.SetActive(false);
				transform.GetChild(2).gameObject.SetActive(false);

                Vector3 vec = transform.parent.GetComponent<DropItemController>().GetBagIconPosition();
                movePos.x = vec.x;
                movePos.y = vec.y;

                aniState = 1;
                GlobalData.effectSound = EFFECTSOUND.ITEMGET;
            }
            else
            {
                transform.parent.GetComponent<DropItemController>().ShowBagFullAlert();
            }
        }
        else
        {
            Destroy(this.gameObject);
            GlobalData.effectSound = EFFECTSOUND.QUESTIONGET;
        }
    }
}
