/*
 * Lets the player pick a gender. Each button registers with PlayerInfoController, so a click
 * stores its gender and calls UpdateAll. That refreshes every registered button's highlight
 * material and passes the stored gender to CharCameraController.
 */
using UnityEngine;

public class GenderButton : AbstractButton, IClickable, IUIUpdatable
{
    public Gender gender;

    public Renderer textBackground;
    public Material inactiveMat;
    public Material activeMat;

    void Awake()
    {
        PlayerInfoController.RegisterUpdatable(this);
        UpdateUI();
    }

	void OnDestroy()
	{
        PlayerInfoController.UnregisterUpdatable(this);
	}

    public void UpdateUI()
    {
        if (PlayerDataHolder.instance.player.sex == (int)gender)
        {
            // A missing material or renderer leaves the background as it is.
            if (activeMat != null && textBackground != null)
            {
                textBackground.material = activeMat;
            }
        }
        else
        {
            if (inactiveMat != null && textBackground != null)
            {
                textBackground.material = inactiveMat;
            }
        }
        
        CharCameraController.SetGender((Gender) PlayerDataHolder.instance.player.sex);
    }

    public override void OnClick()
    {
        PlayerDataHolder.instance.player.sex = (int)this.gender;
        PlayerInfoController.UpdateAll();
    }
}
