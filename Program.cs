// The start: plays Unity's part for the loading scene.
using UnityEngine;
using UnityEngine.UI;

GameObject loading = new GameObject();
loading.AddComponent<InitScript>().textLoading = loading.AddComponent<Text>();
Engine.Run(3.5f);
for (int i = 0; i < 2; i++) {
	Debug.Log("Player switches away and back");
	Engine.Focus(false);
	Engine.Run(0.3f);
	Engine.Focus(true);
	Engine.Run(0.3f);
}
