/// <summary>
/// Ten shop items, of which the battle HUD can buy only Drumstick, Shield and SpeAttack.
/// </summary>
public enum ShopItemType{Drumstick,Shield,SpeAttack,Gold,PackageTwo,PackageFour,PackageFive,PackageKid_1,PackageKid_2,PackageKid_3}
