/*
 * Shows six medal slots, each a CharShow under a child named M, E, D, A, L or S, and refreshes
 * them on every enable. The first enable finds the slots and binds a click that requests the medal
 * list from the server. Each refresh resets all slots to state 3, then walks the cached user
 * medals and sets a matching slot to 0, 1 or 2 for gold, silver or copper.
 */
using UnityEngine;
public class MainMedals : MonoBehaviour 
{
	public CharShow m_ch;
	public CharShow e_ch;
	public CharShow d_ch;
	public CharShow a_ch;
	public CharShow l_ch;
	public CharShow s_ch;

	/// <summary>
	/// Stays 0 until the slots are found and the click is bound, then becomes 1, so that setup runs
	/// once.
	/// </summary>
	private int a=0;
	void OnEnable()
	{
		Ini();
	}

	void getComponent()
	{
		m_ch=transform.Find ("M").GetComponentInChildren<CharShow>();
		e_ch=transform.Find ("E").GetComponentInChildren<CharShow>();
		d_ch=transform.Find ("D").GetComponentInChildren<CharShow>();
		a_ch=transform.Find ("A").GetComponentInChildren<CharShow>();
		l_ch=transform.Find ("L").GetComponentInChildren<CharShow>();
		s_ch=transform.Find ("S").GetComponentInChildren<CharShow>();
	}
	void Ini()
	{
		if(a==0)
		{
			setIni();
			showIni();
			a=1;
		}
		if(a==1)
		{
			showIni();	
		}
	}
	void setIni()
	{
		getComponent();
		setListen();
	}
	void showIni()
	{
		setShow();
		setsMedal();
	}
	void setListen()
	{
		UIEventListener.Get (this.gameObject).onClick = OnClik;
	}
	void OnClik(GameObject obj)
	{
		HttpSendManager.SP.SendGetMedalList(true);
	}

	
	public void setsMedal()
	{
		getmedalsOk("A1");
		getmedalsOk("A2");
		getmedalsOk("A3");
		getmedalsOk("B1");
		getmedalsOk("B2");
		getmedalsOk("B3");
	}
	/// <summary>
	/// A 30D medal shows only while currentTime is below startsec plus dueSec: startsec 1000,
	/// dueSec 600 and currentTime 1500 give -100, so it shows. Only state 1 entries count, and a
	/// later match in the list overwrites an earlier one for the same slot.
	/// </summary>
	void getmedalsOk(string str)
	{
		long currenttime=TimeIni.SP.currentTime;
		if(CacheManager.SP.userVo.medals.Count>0)
		{
			foreach(MedalVo v in CacheManager.SP.userVo.medals)
			{
				if(v.state==1)
				{
					if(v.medal==str+"_GOLD_Forever")
					{
						setShow(str,0);
					}
					else if(v.medal==str+"_SILVER_Forever")
					{
						setShow(str,1);
					}
					else if(v.medal==str+"_COPPER_Forever")
					{
						setShow(str,2);
					}
					else if(v.medal==str+"_GOLD_30D")
					{
						if(currenttime-v.startsec-v.dueSec<0)
						{
							setShow(str,0);
						}
					}
					else if(v.medal==str+"_SILVER_30D")
					{
						if(currenttime-v.startsec-v.dueSec<0)
						{
							setShow(str,1);
						}
					}
					else if(v.medal==str+"_COPPER_30D")
					{
						if(currenttime-v.startsec-v.dueSec<0)
						{
							setShow(str,2);
						}
					}
				}
		    }
        }
	}
    void setShow(string str="none",int num=-1)
	{	
		if(str=="none")
		{
			m_ch.IniShow(3);
			e_ch.IniShow(3);
			d_ch.IniShow(3);
			a_ch.IniShow(3);
			l_ch.IniShow(3);
			s_ch.IniShow(3);
		}
		else
		{
		switch(str)
		{
			case "A1":
				m_ch.IniShow(num);
				break;
			case "A2":
				e_ch.IniShow(num);
				break;
			case "A3":
				d_ch.IniShow(num);
				break;
			case "B1":
				a_ch.IniShow(num);
				break;
			case "B2":
				l_ch.IniShow(num);
				break;
			case "B3":
				s_ch.IniShow(num);
				break;
			default:
				break;
		}
	    }
    }


	void Update()
	{
    }
}
