/*
 * Tags a purchase button with the car or bundle it sells; myType holds which one. When enabled,
 * the pinkLambo button hides itself while GameConstants.dynamic_rateus is true.
 */
using UnityEngine;

public class PurchaseButtons : MonoBehaviour {
    public enum allPurchasableCars
    {
        pinkLambo,
        porsche,
        miniTruck,
        combo,
        cadillac,
        merc,
        camero,
        nissan_gtr,
        aston_martin_db5,
        chev_s10,
        hummer,
        shelby_kr_pro,
        silvia_s13r,
        bmw_gt3,
        r8,
        range_rover,
        ferrari_458,
        mc_laren,
        agera,
        Dodge_charger
    }
    public allPurchasableCars myType;
    public bool isRateUsButton;

    void OnEnable()
    {
        // The check runs on every enable, and only the pinkLambo type is affected. isRateUsButton
        // is not read here.
        if(myType==allPurchasableCars.pinkLambo)
        {
            print("lambo rate status " + GameConstants.dynamic_rateus);
            if(GameConstants.dynamic_rateus)
            {
                print(("there"));
                this.gameObject.SetActive(false);
            }
        }
    }

    void Update () {
	
	}
}
