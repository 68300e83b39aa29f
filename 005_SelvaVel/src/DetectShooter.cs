/*
 * Flattens every PairedShoot list in the shared record's robotDmgSrcDic into one new list, in
 * dictionary key order and list order, leaving the source lists untouched.
 */
using System.Collections.Generic;

public class DetectShooter
{
    public List<PairedShoot> ShooterAnalysis()
    {
        List<PairedShoot> m_pailedShootData = new List<PairedShoot>();
        foreach (var item in RecordManager.Instance.m_recordData.robotDmgSrcDic)
        {
            int key = item.Key;
            for (int i = 0; i < RecordManager.Instance.m_recordData.robotDmgSrcDic[key].Count; i++)
            {
                m_pailedShootData.Add(RecordManager.Instance.m_recordData.robotDmgSrcDic[key][i]);
            }
        }

        return m_pailedShootData;
    }
}
