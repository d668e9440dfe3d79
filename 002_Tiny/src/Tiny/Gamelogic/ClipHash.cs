/*
 * Holds Animator hash IDs for the character's animation names, each computed once when the class
 * is first used. Code can then pass an int to the Animator instead of hashing a string on every
 * call. Animator.StringToHash is case-sensitive, so each string must match the state or parameter
 * name in the controller exactly.
 */
using UnityEngine;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// The fields are static but not readonly, so any code can reassign a hash at runtime.
    /// </summary>
    public class ClipHash
    {
        public static int BathtupDown = Animator.StringToHash("Bathtup_Down");
        public static int Bathtuping =Animator.StringToHash("Bathtuping");
        public static int BathtupUp =Animator.StringToHash("Bathtup_Up");
        public static int WCDown = Animator.StringToHash("WC_Down");
        public static int WCing =Animator.StringToHash("WCing");
        public static int WCUp =Animator.StringToHash("WC_Up");
        public static int SleepGotoBed = Animator.StringToHash("Sleep_GotoBed");
        public static int Sleeping = Animator.StringToHash("Sleeping");
        public static int SleepGetup = Animator.StringToHash("Sleep_Getup");
        public static int PhoneTake = Animator.StringToHash("Phone_Take");
        public static int PhoneCalling = Animator.StringToHash("Phone_Calling");
        public static int PhonePlaying = Animator.StringToHash("Phone_Playing");
        public static int PhoneStop =Animator.StringToHash("Phone_Stop");
        public static int RunMachine = Animator.StringToHash("RunMachine");
        public static int Runing = Animator.StringToHash("Runing");
        public static int RunStop =Animator.StringToHash("RunStop");
        public static int PianoDown = Animator.StringToHash("Piano_Down");
        public static int Pianoing = Animator.StringToHash("Pianoing");
        public static int PianoUp =Animator.StringToHash("Piano_Up");
        public static int Eat =Animator.StringToHash("Eat");
        /// <summary>
        /// The field name differs from the hashed string "addFoodInIcebox", so search for that
        /// string to find the matching animator entry.
        /// </summary>
        public static int IceboxFood =Animator.StringToHash("addFoodInIcebox");
        /// <summary>
        /// Hashes "LookingWhile", not "Looking", so renaming the animator entry means changing this
        /// string.
        /// </summary>
        public static int Looking =Animator.StringToHash("LookingWhile");
        public static int Walk =Animator.StringToHash("Walk");
        public static int Idle =Animator.StringToHash("Idle");
        public static int FoodWalk =Animator.StringToHash("FoodWalk");
        public static int GoodsLaunch =Animator.StringToHash("GoodsLaunch");
    }
}
