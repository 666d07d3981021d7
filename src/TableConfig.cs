using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A data table from Resources/config, named after the subclass: tab-separated text whose first row
/// names the columns and whose first column is the id. Cells are kept as they are written.
/// </summary>
public class TableConfig<T> where T : TableConfig<T>, new()
{
    private static T m_instance;
    private string[] m_columns;
    private readonly List<string[]> m_rows = new List<string[]>();

    public static T Instance()
    {
        if (m_instance == null)
        {
            m_instance = new T();
            m_instance.Load(typeof(T).Name);
        }
        return m_instance;
    }

    private void Load(string tableName)
    {
        string[] lines = Resources.Load<TextAsset>("config/" + tableName).text.Replace("\r", string.Empty).Split('\n');
        m_columns = lines[0].Split('\t');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Length > 0)
            {
                m_rows.Add(lines[i].Split('\t'));
            }
        }
    }

    public int num()
    {
        return m_rows.Count;
    }

    public string get(int row, string col)
    {
        return m_rows[row][Array.IndexOf(m_columns, col)];
    }

    public int getInt(int row, string col)
    {
        return int.Parse(get(row, col), CultureInfo.InvariantCulture);
    }

    public string getById(string id, string col)
    {
        return get(m_rows.FindIndex(r => r[0] == id), col);
    }

    public int getIntById(string id, string col)
    {
        return int.Parse(getById(id, col), CultureInfo.InvariantCulture);
    }

    public float getFloatById(string id, string col)
    {
        return float.Parse(getById(id, col), CultureInfo.InvariantCulture);
    }
}
