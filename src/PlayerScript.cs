/*
 * Tracks which interactive items the player stands inside the trigger of, and each frame checks
 * whether one of them sits near the screen centre. If one does, it shows a prompt, asks
 * GeneralScript to make the item's second child glow, and on E uses the item through MoodScript
 * and swaps its children. Touching an ending trigger fades the screen and loads scene 4 for
 * GoodEnding or scene 3 for BadEnding. Items come from CollectionScript on the "Game Manager"
 * object, and selectedItems and clickedItems are indexed in parallel with that array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
	public Text selectedText;
	public int maxObjects;
	public Camera camera;
	public Material newMaterial;
	Material oldMaterial;
	
	[SerializeField]
	private int numObjSelected;
	private GameObject[] interactiveItems;
	private bool[] selectedItems;
	private bool[] clickedItems;
	private bool anySelected;
	private bool currentSelection;

	private bool check;
	public bool endGame;

	public GameObject fadePanel;

    void Start()
	{
		check = false;
		endGame = false;
		numObjSelected = 0;
		selectedText.enabled = false;
		anySelected = false;
		currentSelection = false;
		
		// The item list is read once, so items added later are never tracked.
		interactiveItems = GameObject.Find("Game Manager").GetComponent<CollectionScript>().interactiveItems;
		selectedItems = new bool[interactiveItems.Length];
		clickedItems = new bool[interactiveItems.Length];

		for(int i = 0; i < interactiveItems.Length; i++)
		{
			selectedItems[i] = false;
			clickedItems[i] = false;
		}
	}

	void Update()
	{
		if(anySelected && !endGame)
		{
			for(int i = 0; i < interactiveItems.Length; i++)
			{
				if(selectedItems[i] && !clickedItems[i])
				{
					Transform item_transform = interactiveItems[i].transform;
					Vector3 screenPosition = camera.WorldToScreenPoint(item_transform.position);

					// x and y are pixel offsets from the screen centre; the item counts as aimed
					// at inside a square of ±selectDistance, e.g. on a 1920-wide screen an item at
					// x=1000 gives 40, inside when distance is 50.
					float x = screenPosition.x - Screen.width / 2;
					float y = screenPosition.y - Screen.height / 2;

					int distance = interactiveItems[i].GetComponent<ItemScript>().selectDistance;
	
					if(x < distance && x > -distance && y < distance && y > -distance)
					{
						// currentSelection makes the prompt and the glow start once per aim
						// instead of every frame.
						if(!currentSelection && !clickedItems[i])
						{
							selectedText.enabled = true;
							selectedText.text = "Press <E> to use item " + interactiveItems[i].GetComponent<ItemScript>().itemNum;

							GameObject.Find("Game Manager").GetComponent<GeneralScript>().startSelect(interactiveItems[i].transform.GetChild(1).gameObject);
							
							currentSelection = true;
						}

						if(Input.GetKeyDown(KeyCode.E))
						{
							GameObject.Find("Game Manager").GetComponent<MoodScript>().changeMood(interactiveItems[i]);
							
							// Children 0 and 1 are hidden and child 2 shown, so items need at
							// least three children; clickedItems keeps the item from being offered
							// again.
							interactiveItems[i].transform.GetChild(0).gameObject.SetActive(false);
							interactiveItems[i].transform.GetChild(1).gameObject.SetActive(false);
							interactiveItems[i].transform.GetChild(2).gameObject.SetActive(true);

							clickedItems[i] = true;

							interactiveItems[i].GetComponent<ItemScript>().sound.Play();

							selectedText.text = "";
							currentSelection = false;
						}
					}
					else
					{
						// Only the item named in the current prompt may clear it, so another
						// in-range item that is not aimed at does not cancel its selection.
						if(currentSelection && selectedText.text == "Press <E> to use item " + interactiveItems[i].GetComponent<ItemScript>().itemNum)
						{
							selectedText.enabled = false;
							GameObject.Find("Game Manager").GetComponent<GeneralScript>().endSelect(interactiveItems[i].transform.GetChild(1).gameObject);
							
							currentSelection = false;
						}
					}	
				}
			}
		}
	}
	private void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.tag == "Item")
		{
			for(int i = 0; i < interactiveItems.Length; i++)
			{
				// anySelected is set below even when the touched item was already used.
				if(interactiveItems[i] == other.gameObject && !clickedItems[i])
				{
					selectedItems[i] = true;
					
					numObjSelected++;
				}
			}
			anySelected = true;
		}
		else if(other.gameObject.tag == "BadEnding")
		{
			StartCoroutine(SceneFade(false));

		}
		else if(other.gameObject.tag == "GoodEnding")
		{
			StartCoroutine(SceneFade(true));

		}
	}

	private void OnTriggerExit(Collider other) 
	{
		if(other.gameObject.tag == "Item")
		{
			// Leaving hides the glow child at once rather than fading it.
			other.gameObject.transform.GetChild(1).gameObject.SetActive(false);

			// anySelected stays true only if some other item is still selected.
			bool check = false;
			for(int i = 0; i < interactiveItems.Length; i++)
			{
				if(interactiveItems[i] == other.gameObject)
				{
					selectedItems[i] = false;
				}
				else if(selectedItems[i])
				{
					check = true;
				}
			}
			if(!check)
			{
				anySelected = false;
			}

			selectedText.enabled = false;
			currentSelection = false;
		}
	}
	
	private IEnumerator SceneFade(bool goodEnding)
	{
		CanvasGroup canvasGroup = fadePanel.GetComponent<CanvasGroup>();
		canvasGroup.alpha = 0f;
		while(canvasGroup.alpha < 1)
		{
			// The fade takes about 2 seconds before the ending scene loads.
			canvasGroup.alpha += Time.deltaTime / 2;
			yield return null;
		}
		canvasGroup.interactable = false;
		if(goodEnding)
		{
			SceneManager.LoadScene(4);
		}
		else
		{
			SceneManager.LoadScene(3);
		}
		yield return null;
	}
}
