/*
 * Builds the localized requirement text for a task from its style and goal string, through a
 * single shared instance exposed as SP. Each language key is the current language prefix joined to
 * a numeric id.
 */
using UnityEngine;

public class TaskLocal  {

    /// <summary>
    /// Created once when the class is first used; SP returns this same instance every time.
    /// </summary>
    private static TaskLocal tasl = new TaskLocal();

    public static TaskLocal SP
    {
        get
        {
            return tasl;
        }
    }

    public string getNeedLocal(int Style,string goal)                    ///获取多语言
    {
		string language = GameAppCs.SP.GetLocalizeStr();
 
        string res = string.Empty;
        string[] strs = new string[2];
        string str2 = string.Empty;
        // Styles 1 to 5 and 11 return a fixed localized sentence; style 0 and unknown styles
        // return an empty string.
        switch (Style)
        {
            case 0:
			{
                break;
			}
            case 1:
            {
                  res = CacheManager.languageConfigMap[language+"5257"].Desc;    
                break;
            }
            case 2:
            {
				  res = CacheManager.languageConfigMap[language+"5258"].Desc;    
                break;
            }
            case 3:
            {
				  res = CacheManager.languageConfigMap[language+"5259"].Desc;    
                break;
            }
            case 4:
            {
				res = CacheManager.languageConfigMap[language+"5260"].Desc;  
                break;
            }
            case 5:
            {
				  res = CacheManager.languageConfigMap[language+"5261"].Desc;    
                break;
            }
            case 6:
            {
                // Styles 6 to 10 split a template on '$' and insert a name looked up by goal
                // parsed as an integer: a product for 6, a building for 7 and 8, a discover
                // entry's carbon_name for 9 and 10. For example, a template "Build $ now" with the
                // name Farm gives "Build Farm now".
                strs = CacheManager.languageConfigMap[language+"5262"].Desc.Split('$');

                str2 = CacheManager.productConfigMap[int.Parse(goal)].Name;
                res = strs[0] + str2 + strs[1];
                break;
            }
            case 7:
            {
				  strs = CacheManager.languageConfigMap[language+"5263"].Desc.Split('$');

                str2 = CacheManager.buildConfigMap[int.Parse(goal)].Name;
                res = strs[0] + str2 + strs[1];       
                break;
            }
            case 8:
            {
				   strs = CacheManager.languageConfigMap[language+"5264"].Desc.Split('$');

                str2 = CacheManager.buildConfigMap[int.Parse(goal)].Name;
                res = strs[0] + str2 + strs[1];       
                break;
            }
            case 9:
            {
                strs = CacheManager.languageConfigMap[language+"5265"].Desc.Split('$');

                str2 = CacheManager.discoverConfigMap[int.Parse(goal)].carbon_name;    
                res = strs[0] + str2 + strs[1];       
                break;
            }
            case 10:
            {
                strs = CacheManager.languageConfigMap[language+"5266"].Desc.Split('$');

                str2 = CacheManager.discoverConfigMap[int.Parse(goal)].carbon_name;    
                res = strs[0] + str2 + strs[1];       

                break;
            }
            case 11:
            {
                res = CacheManager.languageConfigMap[language+"5267"].Desc;    
                break;
            }
            default: break;
        }

        return res;
    }

}
