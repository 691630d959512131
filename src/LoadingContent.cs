/*
 * Fills the tex array of an AllImages component one slot per frame while a filled Image shows
 * progress, then activates the listed panels and hides this object. Each slot takes a saved image
 * from SmallImages in persistent data if there is one, else a saved full-size image, else a
 * bundled Resources texture. Only the first Start in the process loads; later ones just show the
 * panels and hide.
 */
using UnityEngine; 
using System.Collections; 
using UnityEngine.UI;
using System.IO;
using GoogleMobileAds.Api;

public class LoadingContent : MonoBehaviour
{
	public AllImages script;
	/// <summary>
	/// Static, so it outlives this component and scene reloads for the whole run.
	/// </summary>
	private static bool AlreadyCalled;
	 public Image loadingImage;
	 public GameObject[] ActivationPanel;
	     void Start()
	    {  
			if (!AlreadyCalled)
			{
				StartCoroutine(Load());
				AlreadyCalled = true;
			}
			else
			{
				for(int i=0;i< ActivationPanel.Length;i++)
				{
					ActivationPanel[i].SetActive(true);
					this.gameObject.SetActive(false);

				}
			}

	    }

	   IEnumerator Load()
	  {

		for (int i = 0; i < script.tex.Length; i++)
		{
			if(System.IO.Directory.Exists(System.IO.Path.Combine(Application.persistentDataPath, "SmallImages")) && System.IO.File.Exists(System.IO.Path.Combine(System.IO.Path.Combine(Application.persistentDataPath,"SmallImages"), "ImageName=" + i)))
			{
				byte[] fileContents = System.IO.File.ReadAllBytes(System.IO.Path.Combine(System.IO.Path.Combine(Application.persistentDataPath,"SmallImages"), "ImageName=" + i));

				// LoadImage resizes the texture to the decoded image, so 256 is only a starting
				// size.
				Texture2D Originalspritetexture = new Texture2D(256, 256, TextureFormat.RGB24, false);
				Originalspritetexture.LoadImage(fileContents);

				script.tex[i]=Originalspritetexture;	
			}
			else if(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath,"ImageName=" + i)))
			{
				byte[] fileContents = System.IO.File.ReadAllBytes(System.IO.Path.Combine(Application.persistentDataPath, "ImageName=" + i));

				Texture2D Originalspritetexture = new Texture2D(1000, 1000, TextureFormat.RGB24, false);
				Originalspritetexture.LoadImage(fileContents);

				script.tex[i]=Originalspritetexture;	
			}
			else
			{
				Texture2D SpriteLoad = Resources.Load("SmallImages/"+i.ToString(),typeof(Texture2D)) as Texture2D;
				script.tex[i] = SpriteLoad;
			}

			// The divisor is fixed at 210, not tex.Length: at i = 105 the bar reads 0.5.
			loadingImage.fillAmount = i/210f;
			yield return new WaitForEndOfFrame ();
		}
		
		for(int i=0;i< ActivationPanel.Length;i++)
		{
			ActivationPanel[i].SetActive(true);
			
		}

	      this.gameObject.SetActive(false);
	
	} 
}
