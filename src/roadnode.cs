/*
 * Switches a node between its "up" and "down" child sprites. The sprites are found and reset to
 * down once, on first enable or first StartIni. StartIni then shows up for a positive k and down
 * otherwise.
 */
using UnityEngine;


	public class roadnode : MonoBehaviour
	{


        public UISprite up;
        public UISprite down;

        int p=0;



		void OnEnable ()
		{
            
			Ini ();
		}



		void Ini ()
		{
			
			if (p==0) {

                FindIni();

                goHide();

				p=1;
			}
				
		}

		void FindIni ()
		{


            // Finding the sprites by child name replaces any that were assigned in the inspector.
            up = transform.Find("up").GetComponent<UISprite>();

            down = transform.Find("down").GetComponent<UISprite>();

			
			
		}




        void goHide()
        {
            up.gameObject.SetActive(false);

            down.gameObject.SetActive(true);

        }



        public void  StartIni(int k)
        {
            Ini();

            if (k > 0)
            {
                goShow();
            }
            else
            {
                goHide();
            }
        }


        void goShow()
        {
            up.gameObject.SetActive(true);

            down.gameObject.SetActive(false);

        }

		// Update is called once per frame
		void Update ()
		{
			
		}
}
