/*
 * Event tab bar that highlights the selected tab and switches kd_scene to the matching panel. The
 * choice is kept in the static commandCache so a reloaded scene reopens the last tab, which
 * defaults to 2.
 */
using UnityEngine;
using System;
using melrano;
using weldarel.model;
using weldarel.util;
using weldarel;
using ProtoBuf;
using weldarel.database;

public class EventFloatBar : ADownload {

	
	public UIGrid barGrid;

	public UISprite[] itemList;

	private int commandIndex = -1;

	public static int commandCache = 2;

	public int CommandIndex
    {
        set
        {
            // Setting the current value again does nothing, so a repeated click causes no redraw.
            if (commandIndex == value)
            {

                return;
            }

            commandIndex = value;

            commandCache = value;


            for (int i = 0; i < itemList.Length; i++)
            {

                // Removes an earlier highlight suffix, turning "x_y_hver" into "x_y"; the chosen
                // tab then gets "_hver" appended again.
                string[] spriteNameRemove = itemList[i].spriteName.Split('_');

                if (spriteNameRemove.Length == 3)
                {
                    itemList[i].spriteName = string.Format("{0}_{1}", spriteNameRemove[0], spriteNameRemove[1]);

                }


                if (i == commandIndex)
                {
                    itemList[i].spriteName += "_hver";
                }

            }


            UnityEngine.Object.FindObjectOfType<kd_scene>().PanelIndex = commandIndex;

        }
    }


	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);


        if (actionId == GGMethod.ITEM_LIST)
        {
        
			UserData popupData = GGMethod.parse<UserData>(data);

			for (int i = 0; i < popupData.aItem.Count; i++) {
				
				ItemModel item = new ItemModel(popupData.aItem[i]);

				UserModel.getInstance().addItem(item);
				
			}
			
			UserModel.getInstance().getAllItem = true;


        }


    }
	
	void Start ()
	{
		
		CommandIndex = EventFloatBar.commandCache;
		
		// Also scrolls the grid so the restored tab is centered.
		barGrid.GetComponent<UICenterOnChild>().CenterOn(itemList[EventFloatBar.commandCache].transform);
	
	}
}
