using System.Collections;
using UnityEngine;

/// <summary>
/// [ 설  명 ]
/// 
/// Random Source를 받아 랜덤으로 하나 뱉어낸다.
/// </summary>

public class RandomUtil
{
	/// <summary>
    /// 배열에서 하나를 꺼내 랜덤 팩터에 기반한 것인지 체크하며 뱉어 낸다.
    /// </summary>
    /// <param name="arg_TotalRange"> 대상 뱅크 랜덤 팩터 총합</param>
    /// <param name="arg_Source"> 대상 뱅크 </param>
    public static RandomSource PickOne(int arg_TotalRange, ArrayList arg_Source)
    {
        // Integer Random.Range excludes its upper bound, so the pick runs from 1 to the total.
        // With factors 2 and 3 and a total of 5, picks 1-2 return the first and 3-5 the second.
        int randomPick = Random.Range(1, arg_TotalRange + 1);

        int accmFactor = 0;
        for (int i = 0; i < arg_Source.Count; ++i)
        {
            int factor = ((RandomSource)arg_Source[i]).m_RandomFactor;
            
			accmFactor += factor;
            if (randomPick <= (accmFactor))
            {
                return (RandomSource)arg_Source[i];
            }
    
        }

        return null;
    }
}
