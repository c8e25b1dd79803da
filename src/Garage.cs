using UnityEngine;
using LitJson;

/// <summary>
/// The garage beside the main menu: browse the cars, choose an unlocked one or buy a locked one.
/// The chosen car is kept as "selectedCar" and a bought one as "unlockedCar_" + its number; car 0
/// is free.
/// </summary>
public class Garage : MonoBehaviour
{
    public Texture2D lockImage;
    private int shownCar = 0;

    public int unlockedCarsAmount
    {
        get
        {
            int amount = 0;
            for (int car = 0; car < GetTotalCars(); car++)
            {
                if (IsUnlocked(car))
                {
                    amount++;
                }
            }
            return amount;
        }
    }

    public int GetTotalCars()
    {
        return AssetBundleLoader.carCount;
    }

    bool IsUnlocked(int car)
    {
        return car == 0 || PlayerPrefs.GetInt("unlockedCar_" + car, 0) == 1;
    }

    public void OpenGarage()
    {
        shownCar = PlayerPrefs.GetInt("selectedCar", 0);
    }

    /// <summary>
    /// The car shown last becomes the chosen one when it is unlocked.
    /// </summary>
    public void CloseGarage()
    {
        if (IsUnlocked(shownCar))
        {
            PlayerPrefs.SetInt("selectedCar", shownCar);
        }
    }

    /// <summary>
    /// A chosen car that is not unlocked falls back to the free one.
    /// </summary>
    public void CheckValidCar()
    {
        if (!IsUnlocked(PlayerPrefs.GetInt("selectedCar", 0)))
        {
            PlayerPrefs.SetInt("selectedCar", 0);
        }
    }

    public void ShowGUI()
    {
        MainMenuGUI menu = MainMenuGUI.SP;
        if (shownCar < GetTotalCars())
        {
            JsonData car = AssetBundleLoader.cars[shownCar];
            SGUI.Label(new Rect(220, 40, 200, 30), (string)car["name"], menu.skin.label);
            if (SGUI.Button(new Rect(20, 180, 60, 40), "<", menu.skin.button))
            {
                menu.playClickSound();
                shownCar = (shownCar + GetTotalCars() - 1) % GetTotalCars();
            }
            if (SGUI.Button(new Rect(560, 180, 60, 40), ">", menu.skin.button))
            {
                menu.playClickSound();
                shownCar = (shownCar + 1) % GetTotalCars();
            }
            if (!IsUnlocked(shownCar))
            {
                int price = (int)car["price"];
                GUI.Label(new Rect(320 - lockImage.width / 2, 100, lockImage.width, lockImage.height), lockImage, menu.customButton);
                SGUI.Label(new Rect(220, 230, 200, 30), price + " " + Language.Get("MAINMENU_CRASHDRIVE_CREDITS"), menu.skin.label);
                if (SGUI.Button(new Rect(240, 270, 160, 40), "Buy", menu.skin.button))
                {
                    menu.playClickSound();
                    if (APIFunctions.SP.GetCredits() >= price)
                    {
                        APIFunctions.SP.SpendCredits(price);
                        PlayerPrefs.SetInt("unlockedCar_" + shownCar, 1);
                        PlayerPrefs.SetInt("selectedCar", shownCar);
                    }
                    else
                    {
                        menu.SwitchMenu("notenoughcredits");
                    }
                }
            }
        }
        else
        {
            SGUI.Label(new Rect(220, 40, 200, 30), Language.Get("PRELOADER_LOADINGTEXT").Replace("${PERCENT}", AssetBundleLoader.downloadProgress + string.Empty), menu.skin.label);
        }
        if (SGUI.Button(new Rect(20, 370, 160, 40), Language.Get("MAINMENU_BACK_BUTTON"), menu.skin.button))
        {
            menu.playClickSound();
            menu.SwitchMenu(string.Empty);
        }
    }
}
