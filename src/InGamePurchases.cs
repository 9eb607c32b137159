/*
 * Purchase helpers and two message-style handlers. ElitePack grants the named weapon, skipping
 * that step when the name is null or empty, then adds the given coins and gems through
 * DatabaseGetter and returns true either way.
 */
using UnityEngine;

public class InGamePurchases : MonoBehaviour 
{
     void WorldsPack()
     {
         DatabaseGetter.UnlockWorldsPack();
     }
   
     public static bool GemsToMoney(int GemsAmount)
     {
         return true;
     }

     void ToMainMenu() {
         Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
         Application.LoadLevel("MainMenu");
     }

     public static bool ElitePack(string Name, int Coins, int Gems)
     {
         if (!string.IsNullOrEmpty(Name))
         {
             DatabaseGetter.PurchaseWeapon(Name);
         }

         DatabaseGetter.AddCoinsGems(Coins, Gems);
         
         return true;
     }
}
