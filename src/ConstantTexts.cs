/*
 * Holds the fixed dialogue, reply and hint strings for the game's errands and scenes as public
 * static arrays that other scripts read without an instance. Strings for the same errand sit at
 * the same index across a group of arrays, so the arrays in a group must keep equal length and
 * order. Conversations are stored as ordered lines in one array.
 */
using UnityEngine;

public class ConstantTexts : MonoBehaviour {

    /// <summary>
    /// The five Home arrays each hold five entries in the same errand order: work drop-off, dance
    /// bar, school, groceries, family lunch. Entry i of each array belongs to the same errand, so a
    /// new errand goes at the same position in all five.
    /// </summary>
    public static string[] Home_TaskAssign = new string[]{"Would you please drop me off at work. My car's engine seems to be fried.", "Eric! Let's go out dancing at the bar! Just the two of us.","Dad, can you drop us off at school?",
    "Eric Can you go and buy some groceries for me?","Eric! Lets go out for lunch with kids."
    };

    public static string[] Home_PlayerAcceptReply = new string[]{"Don't worry honey, I will drop you there with in 5 minutes.", "Ok I will take you there with in 10 minutes.","Don't worry dear, you will be at your school with in 5 minutes.",
        "OK! I Will get your groceries in just 10 minutes.", "Ok I will take you to the restaurant in just 10 minutes."
    };

    public static string[] Home_PlayerRejectReply = new string[]{"Sorry I am busy right now.", "Sorry I am busy right now.", "Sorry I am busy right now.",
        "Sorry I am busy right now.", "Sorry I am busy right now."
        };

    public static string[] Home_Hints_OnTaskAssign = new string[]{"Drop your wife off at work within the time limit.", "Go to the dance club with wife With in the time Limit.", "Drop your kids to school with in time limit.",
        "Go to the Grocery store to buy Items With in the time Limit.", "Take your family for lunch With in the time Limit."
    };

    public static string[] Home_Hints_OnExitingHouse = new string[]{"Drive to your wife's office.", "Drive to the Dance Bar.", "Drive to the Kid's school.",
        "Drive to the grocery store.", "Drive to the Restaurant with family"
    };

    /// <summary>
    /// The Office arrays hold four entries each, in the order prints, client pickup, bank deposit
    /// and client lunch, matching index for index.
    /// </summary>
    public static string[] Office_TaskAssign = new string[]{"I have an urgent meeting with a client in 3 minutes.\n Eric bring me the prints.",
        "Eric a very important client of mine wants to visit us. Go and pick him from his apartment in 10 minutes. ",
        "Eric go to the bank and deposit this cash with in 10 minutes.", "Eric Take my client on lunch with in 10 minutes."
    };

    public static string[] Office_Hints_OnTaskAssign = new string[]{"Get prints from the printer and deliver them to your boss within time limit.", "Go and Pickup your client from his apartment within time limit.",
        "Go to the bank and deposit the cash within time limit.", "Take your boss client on lunch within time limit."
    };

    public static string[] Office_PlayerDialogue1 = new string[]{"You called me sir?", "You called me sir?", "You called me sir?", "You called me sir?"};

    public static string[] Office_PlayerAcceptReply = new string[]{"I will be right back with prints Sir.", "Ok Sir!", "Ok Sir.", "Ok Sir."};

    public static string[] Office_PlayerRejectReply = new string[]{"Sorry Sir, I am busy right now.", "Sorry Sir, I am busy right now.", "Sorry Sir, I am busy right now.", "Sorry Sir, I am busy right now."};

    /// <summary>
    /// Four lines in the order the printer errand unfolds: the missing cartridge, replacing it,
    /// heading to the boss and handing the prints over.
    /// </summary>
    public static string[] Office_PrinterActivityDialogues = new string[] { "Look like printer is out of cartridges, I should find a cartridge first.", "Let's replace the cartridge now.", "Now I should give these prints to boss.",
    "Here are the prints you asked for sir!."};


    /// <summary>
    /// Entry 0 is the opening question, and entries 1 and 2 are the player's two possible
    /// follow-ups.
    /// </summary>
    public static string[] DanceBar_PlayerDialoguesWithGirl = new string[]{ "Hye! Would you like to dance with me? ", "Ok Let's go then.", "Sorry but I am not interested."};

    public static string[] DanceBar_PlayerDialoguesWithWife  = new string[]{ "Yeah Sure! Lets go..", "No! I am not in a mood right now.."};

    /// <summary>
    /// Entry 0 accepts the dance and entry 1 turns it down.
    /// </summary>
    public static string[] DanceBar_GirlDialoguesWithPlayer  = new string[]{  "Yeah! Why Not, Let's Go..", "Ummm Noo! But I would love to have a drink.." };

    public static string[] DanceBar_WifeDialoguesWithPlayer  = new string[]
    {
        "Would you like to drink? ",
        "Would you like to dance? "
    };


    /// <summary>
    /// Lines of one ordering exchange in sequence, from the greeting through the menu request to
    /// serving the meal.
    /// </summary>
    public static string[] DrinkBar_OrderingFoodConversation = new string[] { "Hello sir! What would you like to have?", "What's in the menu?", "Here is the menu sir!", "I will be right back with your order sir.", "Here is what you ordered sir, Please enjoy your meal." };

    public static string ClientReplyAfterEating = "The food was delicious, Thank you for the lunch.";
    
    public static string[] GuidingEmployee = new string[]{"Welcome Sir: How may I help you ?", "Please follow me sir."};

    /// <summary>
    /// Entry 2 ends in a colon and a space, so text appended to it reads as its continuation.
    /// </summary>
    public static string[] DepositCashDialogues = new string[]{"Hello! I want to deposit some cash.", "How much cash you want to deposit?", "Here is the cash.: ", "Your cash has been deposited sir.", "Ok Thankyou"};

    /// <summary>
    /// Entry 0 is for the bank, while entries 1 and 2 ask for a table for one person or for a
    /// group.
    /// </summary>
    public static string[] PlayerToGuide = new string[]{"Hello! Where should I go to deposit cash?", "Hello! Where can I sit for meal?", "Hello! Where can we sit for meal?"};
}
