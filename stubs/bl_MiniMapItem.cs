// Stand-in for bl_MiniMapItem (the UGUI MiniMap asset, outside code that no registry serves): an object's icon on the
// minimap. The icon shows while the item is enabled; DestroyItem removes it.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
	public GameObject Icon;

	private void OnEnable()
	{
		Icon?.SetActive(true);
	}

	private void OnDisable()
	{
		if (Icon != null)
		{
			Icon.SetActive(false);
		}
	}

	public void DestroyItem(bool inmediate)
	{
		if (Icon != null)
		{
			Icon.SetActive(false);
			Object.Destroy(Icon);
		}
	}
}
