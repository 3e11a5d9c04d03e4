/*
 * Places up to five markers over occupied formation slots. `Set_icon_pos` takes slot numbers (-1
 * for none), moves each used marker to the matching child of `buzhen_pos`, and hides the rest;
 * when `show_lock` is false it hides all five.
 */
using UnityEngine;

public class BuZhen_num_show : MonoBehaviour {



	//显示位置父类
	public Transform[] icon_num;
	//阵列位置父类
	public UISprite[] icon;

	public Transform buzhen_pos;

    public bool show_lock;

	public int[] icon_n_save;

    void Start()
    {
        show_lock = true;
    }
	
	private void set_icon_save(int[] icon_n)
	{
		int max = icon_n.Length;
		icon_n_save = new int[max];
		icon_n_save = icon_n;
	}

	public void Set_icon_pos(int[] icon_n )
	{
		set_icon_save (icon_n);
        if(!show_lock)
        {
                for(int i = 0;i<5;i++)
                {
                    icon[i].enabled = false;
                }
                return;
        }
        int j = 0;
        // Markers are packed in order: input {3,-1,7,-1,-1} puts marker 0 on slot 3 and marker 1
        // on slot 7, and disables markers 2 to 4.
        for (int i=0;i<5;i++)
		{
			if(icon_n[i] != -1)
			{
				icon_num[j].localPosition = buzhen_pos.FindChild(icon_n[i].ToString()).localPosition;
				icon[j].enabled = true;
				j++;
			}
		}
		while(j<5)
		{
			icon[j].enabled = false;
			j ++;
		}
	}



}
