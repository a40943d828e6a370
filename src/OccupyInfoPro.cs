/*
 * Holds no state, and its constructor takes no action.
 */
using LitJson;

public class OccupyInfoPro
{
   public  OccupyInfoPro()
   {

   }
}
