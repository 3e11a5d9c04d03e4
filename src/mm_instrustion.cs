/*
 * Lays out one page of the tutorial overlay: set_pos chooses, per step, positions for the mm
 * sprite, the tes label and the bg_kuang box, the box scale, the label text and which pointer
 * sprites show, then applies the four stored vectors after the switch. clear_pos empties the text
 * and clear_sprite hides the arrows, the pointer tween and the button. The stored vectors and the
 * instrustion pointer's transform persist between calls, so a step that skips them reuses the
 * previous step's values.
 */
using UnityEngine;

public class mm_instrustion : MonoBehaviour
{
	public UISprite arro;
	public UISprite arrow;
	public UISlicedSprite bg_kuang;
	public UILabel tes;
	public UILabel btn_tx;
	public UISprite btn;
	public Transform instrustion;
	public UISprite arrow_bg;
	public UISprite mm;
	public Transform bg;
	/// <summary>
	/// These four start at zero and keep the last step's values; a first call with step 6 or an
	/// unlisted step applies a zero box scale.
	/// </summary>
	private Vector3 mm_pos = Vector3.zero;
	private Vector3 te_pos = Vector3.zero;
	private Vector3 kuang_pos = Vector3.zero;
	private Vector3 kuang_scale = Vector3.zero;
	
	public void set_pos(int step)
	{
		switch (step)
		{
		case 0:
			// Step 0 leaves the layout untouched by returning before the shared positioning at the
			// end.
			return;
		case 1:
			mm_pos = new Vector3(331f, 17f, 0f);
			te_pos = new Vector3(-95f, -72f, -1f);
			kuang_pos = new Vector3(88f, -72f, 0f);
			kuang_scale = new Vector3(400f, 150f, 1f);
			tes.text = "主公您用手指滑動屏幕，可全方位查看主城!";
			tes.lineWidth = 302;
			arro.enabled = true;
			arrow.enabled = true;
			break;
		case 2:
			mm_pos = new Vector3(331f, 17f, 0f);
			te_pos = new Vector3(-95f, -72f, -1f);
			kuang_pos = new Vector3(88f, -72f, 0f);
			kuang_scale = new Vector3(400f, 150f, 1f);
			tes.text = "主公您的個人頭像、等級、經驗均可在左上方查看喲！";
			tes.lineWidth = 302;
			arrow_bg.enabled = true;
			arrow_bg.transform.GetComponent<TweenPosition>().enabled = true;
			// A quaternion of (0,0,0.7,0.7) is roughly a 90-degree turn about z.
			instrustion.localRotation = new Quaternion(0f, 0f, 0.7f, 0.7f);
			instrustion.localPosition = new Vector3(-301f, 149f, 0f);
			break;
		case 3:
			mm_pos = new Vector3(331f, 17f, 0f);
			te_pos = new Vector3(-148f, -34.6f, -1f);
			kuang_pos = new Vector3(41f, -36.6f, 0f);
			kuang_scale = new Vector3(500f, 223.1f, 1f);
			tes.text = "元寶：高富帥/白富美型主公的象征。\n銀兩：強化裝備屬性。\n將魂：強化武將屬性。\n聲望：晉升官職和招募高級武將";
			tes.lineWidth = 302;
			arrow_bg.enabled = true;
			arrow_bg.transform.GetComponent<TweenPosition>().enabled = true;
			instrustion.localRotation = new Quaternion(0f, 0f, 0.7f, 0.7f);
			instrustion.localPosition = new Vector3(138f, 149f, 0f);
			break;
		case 4:
			mm_pos = new Vector3(331f, 17f, 0f);
			te_pos = new Vector3(-161f, -61f, -1f);
			kuang_pos = new Vector3(47f, -61f, 0f);
			kuang_scale = new Vector3(481f, 174f, 1f);
			tes.text = "完成任務能獲得大量獎勵，快速提升主公您的實力！別忘了留意最新的任務哦！";
			tes.lineWidth = 318;
			arrow_bg.enabled = true;
			arrow_bg.transform.GetComponent<TweenPosition>().enabled = true;
			// The identity quaternion means no rotation.
			instrustion.localRotation = Quaternion.identity;
			// An x scale of -1 mirrors the pointer horizontally; steps 5, 125 and 126 use it too.
			instrustion.localScale = new Vector3(-1f, 1f, 1f);
			instrustion.localPosition = new Vector3(-255f, -168f, 0f);
			break;
		case 5:
			mm_pos = new Vector3(292.65f, 17f, 0f);
			mm.transform.localScale = new Vector3(311f, 326f, 1f);
			te_pos = new Vector3(-161f, -61f, -1f);
			kuang_pos = new Vector3(35.1f, -61f, 0f);
			kuang_scale = new Vector3(481f, 174f, 1f);
			tes.text = "當主公感到迷惘時，請查看新手寶典，它能指引您快速提升實力！";
			tes.lineWidth = 318;
			arrow_bg.enabled = true;
			arrow_bg.transform.GetComponent<TweenPosition>().enabled = true;
			// Unlike steps 4, 125 and 126 this step does not reset rotation, so the pointer keeps
			// whatever rotation the previous step left.
			instrustion.localScale = new Vector3(-1f, 1f, 1f);
			instrustion.localPosition = new Vector3(-276.5f, -51.17f, 0f);
			break;
		case 6:
			mm.enabled = false;
			tes.text = string.Empty;
			// Step 6 sets no vectors, so the shared block below reapplies the previous step's
			// layout while the choose_country window loads.
			UISystemManager.uiManager.GetLoadWondows("freshman_instrustion/choose_country", 0f, 0f);
			break;
		case 125:
			mm_pos = new Vector3(292.65f, 17f, 0f);
			mm.transform.localScale = new Vector3(311f, 326f, 1f);
			te_pos = new Vector3(-161f, -61f, -1f);
			kuang_pos = new Vector3(35.1f, -61f, 0f);
			kuang_scale = new Vector3(481f, 174f, 1f);
			tes.text = "當主公感到迷惘時,別忘了查看新手寶典，它能指引您快速提升實力！";
			tes.lineWidth = 318;
			arrow_bg.enabled = true;
			arrow_bg.transform.GetComponent<TweenPosition>().enabled = true;
			instrustion.localRotation = Quaternion.identity;
			instrustion.localScale = new Vector3(-1f, 1f, 1f);
			instrustion.localPosition = new Vector3(-276.5f, -51.17f, 0f);
			// Step 125 also hides the button, disables its collider and clears its label, as
			// clear_sprite does.
			btn.enabled = false;
			btn.transform.GetComponent<BoxCollider>().enabled = false;
			btn_tx.text = string.Empty;
			break;
		case 126:
			mm_pos = new Vector3(331f, 17f, 0f);
			te_pos = new Vector3(-161f, -61f, -1f);
			kuang_pos = new Vector3(47f, -61f, 0f);
			kuang_scale = new Vector3(481f, 174f, 1f);
			tes.text = "主公別忘了查看最新的任務！完成任務能獲得大量獎勵，快速提升實力！";
			tes.lineWidth = 318;
			arrow_bg.enabled = true;
			arrow_bg.transform.GetComponent<TweenPosition>().enabled = true;
			instrustion.localRotation = Quaternion.identity;
			instrustion.localScale = new Vector3(-1f, 1f, 1f);
			instrustion.localPosition = new Vector3(-255f, -168f, 0f);
			break;
		}
		// Any step not listed, such as 7, also reaches here and reapplies the last stored layout.
		mm.transform.localPosition = mm_pos;
		tes.transform.localPosition = te_pos;
		bg_kuang.transform.localPosition = kuang_pos;
		bg_kuang.transform.localScale = kuang_scale;
	}
	
	public void clear_pos()
	{
		// Only the text is cleared; positions and visibility stay as set_pos left them.
		tes.text = string.Empty;
	}
	
	public void clear_sprite()
	{
		// mm and the instrustion transform are left as they are.
		arro.enabled = false;
		arrow.enabled = false;
		arrow_bg.enabled = false;
		arrow_bg.transform.GetComponent<TweenPosition>().enabled = false;
		btn.enabled = false;
		btn.transform.GetComponent<BoxCollider>().enabled = false;
		btn_tx.text = string.Empty;
	}
}
