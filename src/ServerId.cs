using UnityEngine;

public class ServerId : MonoBehaviour 
{
	string ip;
	int port;
	public int selectServerNumber;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void SelectSever()
	{
		// Only case 1 sets ip and port. Any other number leaves them as they were.
		switch(selectServerNumber)
		{
		case 1:
			{
				ip = "192.168.1.194";
				port = 53000;
			}
			break ;

		case 2:
			{
			}
			break ;

		case 3:
			{
			}
			break ;
			
		case 4:
			{
			}
			break ;

		case 5:
			{
			}
			break ;

		case 6:
			{
			}
			break ;
		}
	}
}
