/*
 * Holds the scripted lines for several conversations as public string arrays, each allocated at a
 * fixed size and filled in Start. Other scripts read the lines by index; EatBarHUDScript, for
 * example, reads ATMDialogue through its dialogues field. Because Start reassigns every array,
 * anything set in the Inspector is replaced, and the arrays are null until Start has run.
 */
using UnityEngine;

public class Dialogues : MonoBehaviour
{

    /// <summary>
    /// Each array holds one conversation in spoken order, so a line's index is its position in that
    /// exchange.
    /// </summary>
    public string[] ATMDialogue;
    public string[] DepositCashDialogue;
    public string[] JobDialogues;
    public string[] JobDialogues1;
    public string[] LoanDialogues;
    public string[] BarDrJobDialogues;
    public string[] BarDrEatingDialogues;
    public string[] WifeDialogues;
    public string[] KidDialogues;
    public string[] WifeDialogues1;
    public string[] OfficeInterview;
    public string[] OfficeSecratory1;
    public string[] OfficeBoss1;

    // Start is called before the first frame update
    void Start()
    {
        // Each size equals the number of lines filled in below, so valid indices run from 0 to
        // Length - 1 and any higher index throws. Adding a line means raising its size here as
        // well.
        ATMDialogue = new string[3];
        DepositCashDialogue = new string[5];
        JobDialogues = new string[6];
        JobDialogues1 = new string[6];
        LoanDialogues = new string[5];
        BarDrJobDialogues = new string[4];
        BarDrEatingDialogues = new string[4];
        WifeDialogues = new string[4];
        KidDialogues = new string[4];
        WifeDialogues1 = new string[4];
        OfficeInterview = new string[3];
        OfficeBoss1 = new string[3];
        OfficeSecratory1 = new string[3];

        ATMDialogue[0] = "Welcome Sir: How may I help you ?";
        ATMDialogue[1] = "Hello! Where can I find an ATM machine?";
        ATMDialogue[2] = "Sir please follow me.";

        DepositCashDialogue[0] = "Hello! I want to deposit some cash.";
        DepositCashDialogue[1] = "How much cash you want to deposit?";
        // This entry, like LoanDialogues[2], ends in a colon and a space with no text after it.
        DepositCashDialogue[2] = "Here is the cash.: ";
        DepositCashDialogue[3] = "Your cash has been deposited sir.";
        DepositCashDialogue[4] = "Ok Thankyou";

        JobDialogues[0] = "Hello Sir, How may I help you?";
        JobDialogues[1] = "Hello, I want to deposit some cash.";
        JobDialogues[2] = "How much cash do you want to deposit, Sir?";
        JobDialogues[3] = "I want to deposit 5000 $.";
        JobDialogues[4] = "Sir your cash has been deposited.";
        JobDialogues[5] = "Ok Thank You! have a nice day.";

        JobDialogues1[0] = "Hello Sir, How may I help you?";
        JobDialogues1[1] = "Hello, I want to open an account.";
        JobDialogues1[2] = "Which type of account you want sir?";
        JobDialogues1[3] = "I want a current account.";
        JobDialogues1[4] = "Sir your account has been created.";
        JobDialogues1[5] = "Ok Thank You! have a nice day.";

        LoanDialogues[0] = "Hello! I want to apply for loan.";
        LoanDialogues[1] = "How much loan you want, Sir?";
        LoanDialogues[2] = "I want to apply for: ";
        LoanDialogues[3] = "Amount is transfered to your account, Come back after 2 hours for greater loan.";
        LoanDialogues[4] = "Ok Thankyou! Have a nice day.";

        BarDrJobDialogues[0] = "Hello, What would you like ma'am?";
        BarDrJobDialogues[1] = "Hye, I would like to have a martini.";
        BarDrJobDialogues[2] = "There you go.";
        BarDrJobDialogues[3] = "Thank you!";

        BarDrEatingDialogues[0] = "Hello sir! What would you like to have?";
        BarDrEatingDialogues[1] = "What's in the menu?";
        BarDrEatingDialogues[2] = "Here is the menu sir!";
        BarDrEatingDialogues[3] = "I will be right back with your order sir.";

        // In this array and in KidDialogues and WifeDialogues1, index 2 repeats the request from
        // index 0 without its opening words, and indices 1 and 3 are the same reply.
        WifeDialogues[0] = "Eric Can you go and buy some groceries for me?";
        WifeDialogues[1] = "Ok!";
        WifeDialogues[2] = "Can you go and buy some groceries for me?";
        WifeDialogues[3] = "Ok!";

        KidDialogues[0] = "Dad can you do me a favor? Can you please drop us at school?";
        KidDialogues[1] = "Ok!";
        KidDialogues[2] = "Can you please drop us at school?";
        KidDialogues[3] = "Ok!";

        WifeDialogues1[0] = "Eric I was thinking....Lets go out to and have lunch together.";
        WifeDialogues1[1] = "Ok!";
        WifeDialogues1[2] = "Lets go out to and have lunch together.";
        WifeDialogues1[3] = "Ok!";

        OfficeInterview[0] = "Hello! I am here for job interview.";
        OfficeInterview[1] = "Hye! I have seen your Qualifications and I am Impressed. You are hired.!";
        OfficeInterview[2] = "Thank You Sir!";

        // OfficeBoss1 and OfficeSecratory1 are filled here in the reverse of their declaration
        // order; the order does not matter because each is allocated above before any entry is
        // written.
        OfficeBoss1[0] = "You called me sir?";
        OfficeBoss1[1] = "Eric a very important client of mine wants to visit us. Go and pick him from his apartment in 10 minutes. ";
        OfficeBoss1[2] = "Ok Sir!";

        OfficeSecratory1[0] = "What is it Miss Heather?";
        OfficeSecratory1[1] = "Boss wants you to take his client on lunch.";
        OfficeSecratory1[2] = "Ok!";
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
