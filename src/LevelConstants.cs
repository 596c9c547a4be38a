/*
 * Holds the per-order tables, each indexed by levelNo - 1. They give the objective text for the
 * objective dialog, the cash reward credited on completion and the countdown length passed to the
 * timer. The ten objectives set the order count, since GameOverScript hides the next button once
 * levelNo exceeds levelObjective.Length.
 */
using UnityEngine;

public class LevelConstants : MonoBehaviour {

    public static string[] levelObjective = { "THIS IS YOUR FIRST DAY AT JOB , DELIVER THIS ORDER ON TIME TO GET MANAGER ATTENTION.",
                                             "WELL DONE BOY! GET YOUR 2ND ORDER AND DELIVER THIS ON TIME TOO.",
                                             "HURRY UP! GO AROUND DIFFERENT CITY LOCATIONS TO DELIVER THE CLIENT'S ORDER.",
                                             "DRIVE FAST! GRAB YOUR VEHICLE TO DELIVER ORDERS AS EARLY AS POSSIBLE.",
                                             "IMPRESSIVE! NOW TAKE MULTIPLE PIZZA'S ORDERS TO IMPROVE YOUR PROFILE.",
                                             "PROVIDE CONVENIENCE! MAKE YOUR CLIENT HAPPY BY DELIVERING AT THERE DOORSTEP.",
                                             "THAT'S GREAT PIZZA BOY! NOW DODGE ALL CITY TRAFFIC AND ALSO SHOW YOUR PARKING SKILLS.",
                                             "DRIVE AS FAST AS YOU CAN TO MAKE THE PIZZA ORDER DELIVERY ON TIME.",
                                             "TIME FOR MORE FUN! FLY WITH VOLOCOPTER AND DETECT CUSTOMER’S LOCATION.",
                                             "THUMBS UP! FULFILL YOUR ALL PIZZA DELIVERY DUTIES." };

    /// <summary>
    /// Rewards rise by 500 per order: order 1 pays 500 and order 10 pays 5000.
    /// </summary>
    public static int[] levelReward = {500,1000,1500,2000,2500,3000,3500,4000,4500,5000};
    /// <summary>
    /// GamePlayScript.InitialValues passes these to Countdown.startTimer; order 7 gets levelTime[6]
    /// = 80.
    /// </summary>
    public static int[] levelTime = { 60,50,60,60,60,50,80,90,100,120 };
    public static string[] levelTime_LS = { "01:00", "01:20", "01:40","02:00","02:20","02:40","03:00","03:20","01:40","01:00"};
    public static int[] levelMistakes = {6,6,5,5,4,4,4,3,3,3,100 };


}
