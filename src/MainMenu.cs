/*
 * Drives the main menu. Start loads armory, power-up, equipment and hint data into the shared
 * GameInfomration instance, publishes itself as mainMenuInst and builds the world buttons.
 * LoadWorlds instantiates one world button per database entry and hands each its WorldScript data.
 * Deactivate and Activate switch between the world and level scroll views by destroying the other
 * view's buttons, and WorldsBought rebuilds the worlds. PlayerPrefs flags decide whether a world
 * pack or the packs panel opens at start, and Escape opens the quit panel.
 */
using System;
using System.Collections.Generic;
using static DatabaseInformation;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public GameObject world_prefab;
    public GameObject level_prefab;
    public GameObject level_prefab_locked;
    public GameObject worldParent;
    public GameObject levelParent;
    public GameObject worldPack;
    public GameObject worldScrollController;
    public GameObject levelScrollController;
    public GameObject worldWindow;
    public GameObject levelButtons;
    public GameObject worldButtons;
    public GameObject loadingBackground;
    public GameObject P1W;
    public GameObject mainMenuUI;
    public GameObject packs;

    /// <summary>
    /// Static handle set in Start; LevelScript reaches menu objects through it, so it is only valid
    /// after this Start has run.
    /// </summary>
    public static MainMenu mainMenuInst;

    private List<DatabaseInformation.WorldsLockInfo> worldsInformation = new List<WorldsLockInfo>();

#region PauseMenu

    public GameObject quitSceneRoot;

#endregion
    void Start()
    {
        // Frees assets left over from the previous scene before the menu loads more.
        Resources.UnloadUnusedAssets();
        Camera.main.GetComponent<AudioSource>().Play();
        GameInfomration.gameInfomrationInst.armoryWeaponsInformation =
            DatabaseGetter.GetArmoryWeaponsInformation();
        GameInfomration.gameInfomrationInst.armoryPowerUpsInformation =
            DatabaseGetter.GetArmoryPowerUpsInformation();
        GameInfomration.gameInfomrationInst.armoryEquipmentsInformation =
            DatabaseGetter.GetArmoryEquipmentsInformation();
        GameInfomration.gameInfomrationInst.hints = DatabaseGetter.GetHints();

        // Assigned after the database reads but before LoadWorlds, so buttons created from here on
        // can reach the menu.
        mainMenuInst = this;
        loadingBackground.SetActive(false);
        P1W.SetActive(true);
        LoadWorlds();

        // PlayerPrefs.GetInt returns 0 for an unset key. A WorldPacks flag of 1 is consumed once
        // and opens the world pack. Otherwise the packs panel opens only when ShowPacks is already
        // 1 and ArmoryTutorial is not 1. A first start only sets ShowPacks to 1, so the packs
        // panel first appears on a later start.
        if (PlayerPrefs.GetInt("WorldPacks") == 1)
        {
            PlayerPrefs.SetInt("WorldPacks", 0);
            worldPack.SetActive(true);
        }
        else
        {
            if (PlayerPrefs.GetInt("ShowPacks") == 0 || PlayerPrefs.GetInt("ArmoryTutorial") == 1)
            {
                PlayerPrefs.SetInt("ShowPacks", 1);
            }
            else
            {
                packs.SetActive(true);
            }
        }
    }

    void LoadWorlds()
    {
        worldsInformation = DatabaseGetter.GetWorldAndLevelLockInformation();
        FrenzyBirds birds = new FrenzyBirds();
        for (int i = 0; i < worldsInformation.Count; i++)
        {
            GameObject go = Instantiate(world_prefab, Vector3.zero, world_prefab.transform.rotation) as GameObject;

            // Shows earned stars over a maximum of three per level, counting levels_lock minus one
            // entry; for example, 11 entries give a maximum of 3 * 10 = 30.
            go.transform.FindChild("Egg").FindChild("Label").gameObject
                .GetComponent<UILabel>().text = DatabaseGetter.GetWorldStars(i + 1) + "/" +
                                                3 * (worldsInformation[i].levels_lock.Count -1);
            go.transform.FindChild("WorldName").gameObject.GetComponent<UILabel>().text =
                worldsInformation[i].name.ToUpper();

            // Parenting under worldParent puts the button into its UIGrid; the Reposition after
            // the loop lays all of them out.
            go.transform.parent = worldParent.transform;
            go.GetComponent<WorldScript>().levelList = worldsInformation[i].levels_lock;
            go.GetComponent<WorldScript>().worldsPack = worldPack;
            go.GetComponent<WorldScript>().World_ID = worldsInformation[i].id;
            go.GetComponent<WorldScript>().isLocked = worldsInformation[i].is_active;
            go.transform.localScale = new Vector3(1.424f, 1.424f, 1.424f);
            go.transform.localPosition = new Vector3(2.4f, -120.7f, 0.0f);
            go.GetComponent<WorldScript>().levelParent = levelParent;
            go.GetComponent<WorldScript>().mainMenu = gameObject;
            // Sprite names are one-based, so the first world uses world1.
            go.GetComponent<UISprite>().spriteName = "world" + (i + 1);
            go.GetComponent<WorldScript>().levelButtons = levelButtons;
            go.GetComponent<WorldScript>().worldButtons = worldButtons;

            // Monument names start hidden and are shown, together with icon and text, only for
            // monuments flagged active below.
            go.transform.FindChild("Monument1").FindChild("Name").gameObject.SetActive(false);
            go.transform.FindChild("Monument2").FindChild("Name").gameObject.SetActive(false);


            // Frenzy counts are read per world with a one-based index, shown as collected over
            // maximum, and passed to WorldScript.
            birds = DatabaseGetter.GetFrenzyBirds(i + 1);
            go.transform.FindChild("Frenzy").FindChild("Number").gameObject.GetComponent<UILabel>().text =
                birds.frenzyBirds + "/" + birds.frenzyMaxBirds;
            go.GetComponent<WorldScript>().frenzyBirds = birds.frenzyBirds;
            go.GetComponent<WorldScript>().frenzyMaxBirds = birds.frenzyMaxBirds;

            if (worldsInformation[i].first_monument_active)
            {
                //1st Item
                go.transform.FindChild("Monument1").FindChild("Icon").gameObject.SetActive(true);
                go.transform.FindChild("Monument1").FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName =
                    worldsInformation[i].first_monument_name;
                go.transform.FindChild("Monument1").FindChild("Name").gameObject.SetActive(true);
                go.transform.FindChild("Monument1").FindChild("Unknown").gameObject.SetActive(false);
                go.transform.FindChild("Monument1").FindChild("Name").gameObject.GetComponent<UILabel>().text =
                    worldsInformation[i].first_monument_name;
            }


            if (worldsInformation[i].second_monument_active)
            {
                //2nd Item
                go.transform.FindChild("Monument2").FindChild("Icon").gameObject.SetActive(true);
                go.transform.FindChild("Monument2").FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName =
                    worldsInformation[i].second_monument_name;
                go.transform.FindChild("Monument2").FindChild("Name").gameObject.SetActive(true);
                go.transform.FindChild("Monument2").FindChild("Unknown").gameObject.SetActive(false);
                go.transform.FindChild("Monument2").FindChild("Name").gameObject.GetComponent<UILabel>().text =
                    worldsInformation[i].second_monument_name;
            }


            // An inactive world is tinted grey with its counters hidden: any direct child named
            // Locked is turned on and every other child sprite is greyed. An active world shows
            // both counters.
            if (worldsInformation[i].is_active == false)
            {
                go.GetComponent<UISprite>().color = Color.gray;
                go.transform.FindChild("Frenzy").FindChild("Number").gameObject.SetActive(false);
                go.transform.FindChild("Egg").FindChild("Label").gameObject.SetActive(false);
                foreach (Transform child in go.transform)
                {
                    if (child.name == "Locked")
                    {
                        child.gameObject.SetActive(true);
                    }
                    else
                    {
                        if (child.GetComponent<UISprite>() != null)
                            child.GetComponent<UISprite>().color = Color.gray;
                    }
                }
            }
            else
            {
                go.transform.FindChild("Frenzy").FindChild("Number").gameObject.SetActive(true);
                go.transform.FindChild("Egg").FindChild("Label").gameObject.SetActive(true);
            }
        }
        worldParent.GetComponent<UIGrid>().Reposition();
    }

    public void Deactivate()
    {
        foreach (Transform child in worldParent.transform)
        {
            // Destroy takes effect at the end of the frame, so the old buttons still exist until
            // then.
            Destroy(child.gameObject);
        }

        worldScrollController.SetActive(false);
        levelScrollController.SetActive(true);
    }

    public void WorldsBought()
    {
        foreach (Transform child in worldParent.transform)
        {
            Destroy(child.gameObject);
        }

        // Because Destroy is deferred, this Reposition still sees the old buttons. The
        // repositionNow flags ask the grid to lay out again on a later update, after LoadWorlds
        // has added the new buttons.
        worldParent.GetComponent<UIGrid>().Reposition();
        worldScrollController.SetActive(true);
        levelScrollController.SetActive(false);

        worldParent.GetComponent<UIGrid>().repositionNow = true;
        LoadWorlds();
        worldParent.GetComponent<UIGrid>().repositionNow = true;

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void Activate()
    {
        foreach (Transform child in levelParent.transform)
        {
            Destroy(child.gameObject);    // clears child level buttons of worlds
        }

        worldScrollController.SetActive(true);
        levelScrollController.SetActive(false);
        // Rebuilds the world buttons from a fresh database read.
        LoadWorlds();
    }

#region PauseMenu

   void Update()
    {
        // GetKey is true on every frame the key is held, so the quit panel is simply kept active;
        // DontQuitGame hides it again.
        if (Input.GetKey(KeyCode.Escape))
        {
            quitSceneRoot.SetActive(true);
        }
    }

    void QuitGame()
    {
        Application.Quit();
    }

    void DontQuitGame()
    {
        quitSceneRoot.SetActive(false);
    }

    void OnApplicationPause()
    {
    }

#endregion
}
