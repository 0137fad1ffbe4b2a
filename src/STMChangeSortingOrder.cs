/*
 * Copies the sorting order and layer onto this object's Renderer on enable and on Inspector edits;
 * without a Renderer nothing happens.
 */
using UnityEngine;
public class STMChangeSortingOrder : MonoBehaviour
{
	public int sortingOrder;
	private void OnEnable()
	{
		Refresh();
	}
	private void OnValidate()
	{
		Refresh();
	}
	public void Refresh()
	{
		Renderer component = GetComponent<Renderer>();
		if (component != null)
		{
			component.sortingOrder = sortingOrder;
			component.sortingLayerName = sortingLayer;
		}
	}
	public string sortingLayer = "Default";
}
