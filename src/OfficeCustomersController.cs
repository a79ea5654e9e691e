/*
 * Shows or hides each customer at start, each with an independent even chance.
 */
using UnityEngine;

public class OfficeCustomersController : MonoBehaviour
{
    public GameObject[] Customers;
    System.Random random;
    int num;
	
	void Start()
    {
        random = new System.Random();
        for (int i = 0; i < Customers.Length; i++)
        {
            // Next(0, 2) returns 0 or 1, so 0 hides the customer and 1 shows it.
            num = random.Next(0, 2);
            if (num == 0)
            {
                Customers [i].SetActive(false);
            }
            else
            {
                Customers [i].SetActive(true);
            }
        }
    }
	

	void Update()
    {
	
	}
}
