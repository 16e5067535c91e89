/*
 * Applies the chosen player and stage skins to the scene. It sets the player skin renderer and
 * every _Image marked for the player. It then sets the stage background sprite, the matching field
 * object, the field tint, the game music and every _Image marked for the stage. Start runs both
 * setters once; they are public so they can run again after the saved indices in _Data change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class _Main_Manager_2_Background : _Singleton<_Main_Manager_2_Background>
{
	public _Character_Skin_SpriteRenderer _Skin_Player;

	[SerializeField] GameObject[] Hierarchy_Field_Component;
	[SerializeField] SpriteRenderer SpRend_Field;
	[SerializeField] SpriteRenderer SpRend_BG;

	Rect canvasRect;

	List<_Image> listImage_Player = new List<_Image>();
	List<_Image> listImage_Stage = new List<_Image>();

    private void Start()
    {
		canvasRect = GameObject.Find("Canvas").GetComponent<RectTransform>().rect;
		SetSkin_Player();
		SetSkin_BG();
	}

	public void SetSkin_Player()
	{
		_Skin_Player._Set();
		SetIcon_Player();
	}

	public void SetIcon_Player()
    {
		if(listImage_Player.Count == 0)
        {
			// FindObjectsOfTypeAll also returns inactive objects, so icons on hidden panels are
			// found; the list is filled only on the first call and reused after that.
			var Array_Image = Resources.FindObjectsOfTypeAll(typeof(_Image)) as _Image[];
			for(int i = 0; i < Array_Image.Length; i++)
            {
				if(Array_Image[i].Type == _Image.Type_Skin.Player)
                {
					listImage_Player.Add(Array_Image[i]);
				}
            }
        }
		int index = _Singleton<_Data>._Instance.SkinIndex_Player;
		for (int i = 0; i < listImage_Player.Count; i++)
		{
			listImage_Player[i]._SetImage(index);
		}
	}

	public void SetSkin_BG()
	{
		var SkinManager = _Singleton<_Manager_1_Skin>._Instance;
		int SkinIndex = _Singleton<_Data>._Instance.SkinIndex_Stage;
		SpRend_BG.sprite = SkinManager.Skin_Stage[SkinIndex].Prefab_Sprite_Stage;

		for(int i = 0; i < Hierarchy_Field_Component.Length; i++)
			Hierarchy_Field_Component[i].SetActive(false);
		// SkinIndex_Stage indexes both Skin_Stage and this array, so each stage index needs an
		// entry in both.
		Hierarchy_Field_Component[SkinIndex].SetActive(true);
		// Stage index 5 gets a black field tint and every other stage a white one, both at 0.7
		// alpha.
		if(SkinIndex == 5)
			SpRend_Field.color = new Color(0f, 0f, 0f, 0.7f);
		else
			SpRend_Field.color = new Color(1f, 1f, 1f, 0.7f);

		_Singleton<_Manager_2_Sound>._Instance.RunBGM_Game();
		SetIcon_Stage();
	}

	public void SetIcon_Stage()
	{
		if (listImage_Stage.Count == 0)
		{
			var Array_Image = Resources.FindObjectsOfTypeAll(typeof(_Image)) as _Image[];
			for (int i = 0; i < Array_Image.Length; i++)
			{
				if (Array_Image[i].Type == _Image.Type_Skin.Stage)
				{
					listImage_Stage.Add(Array_Image[i]);
				}
			}
		}
		int index = _Singleton<_Data>._Instance.SkinIndex_Stage;
		for (int i = 0; i < listImage_Stage.Count; i++)
		{
			listImage_Stage[i]._SetImage(index);
		}
	}
}
