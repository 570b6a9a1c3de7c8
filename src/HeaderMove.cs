/*
 * Each frame, for four scrolling panels, places a logo in each title header at half the scroll
 * offset and swaps in a main header once content scrolls far enough.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeaderMove : MonoBehaviour {

	public static SelectCardCategory instance;
	public RectTransform[] p_Content_rect;
	public RectTransform[] headerTitle;
	public Transform[] MainHeader;
	float header_height = 300;
	void Update () {
		// Each index pairs one content rect, title header and main header; all three arrays need
		// four entries.
		for (int i = 0; i < 4; i++) {
			if(p_Content_rect[i].anchoredPosition.y > 0){
				// Both Lerp ends match, so offset 100 puts the logo at y 50.
				headerTitle[i].transform.FindChild("P9 Logo").gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(new Vector2(this.transform.position.x,p_Content_rect[i].anchoredPosition.y/2), new Vector2(transform.position.x, p_Content_rect[i].anchoredPosition.y/2), Time.deltaTime);
				if(p_Content_rect[i].anchoredPosition.y >= 200){
					headerTitle[i].gameObject.SetActive(false);
					MainHeader[i].gameObject.SetActive(true);
				}
			}
			// Between 180 and 200 neither swap runs, so the last header stays shown.
			if(p_Content_rect[i].anchoredPosition.y <= 180){
				headerTitle[i].gameObject.SetActive(true);
				MainHeader[i].gameObject.SetActive(false);
				headerTitle[i].transform.FindChild("P9 Logo").gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(new Vector2(this.transform.position.x,p_Content_rect[i].anchoredPosition.y/2), new Vector2(transform.position.x, p_Content_rect[i].anchoredPosition.y/2), Time.deltaTime);
			}
			if(p_Content_rect[i].anchoredPosition.y <= 5){
				headerTitle[i].transform.FindChild("P9 Logo").gameObject.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
				headerTitle[i].gameObject.SetActive(true);
				MainHeader[i].gameObject.SetActive(false);
			}
		}
	}
}
