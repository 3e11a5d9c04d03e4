using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Kent.Boogaart.KBCsv;

/// <summary>
/// Marks a public field that CsvImporter fills from a CSV column. Of several names, the first one
/// the header holds is used. A GameObject field takes the cell as a resource name, loaded through
/// the ImportParam format.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ColumnMappingAttribute : Attribute
{
    private readonly string[] columns;
    private int index = -1;

    public ColumnMappingAttribute(string column)
    {
        columns = new string[] { column };
    }

    public ColumnMappingAttribute(string[] columns)
    {
        this.columns = columns;
    }

    /// <summary>
    /// Format of the resource path for a GameObject field; {0} is the cell.
    /// </summary>
    public string ImportParam { get; set; }

    public FieldInfo TargetField { get; set; }

    /// <summary>
    /// Finds the column in the header; a field whose column is missing keeps its default.
    /// </summary>
    public void Init(HeaderRecord header)
    {
        index = -1;
        foreach (string column in columns)
        {
            index = header.IndexOf(column);
            if (index != -1)
            {
                return;
            }
        }
    }

    public void ParseTo(DataRecord record, object target)
    {
        if (index == -1)
        {
            return;
        }
        string cell = record[index];
        Type type = TargetField.FieldType;
        object value;
        if (type == typeof(int))
        {
            value = string.IsNullOrEmpty(cell) ? 0 : int.Parse(cell, CultureInfo.InvariantCulture);
        }
        else if (type == typeof(float))
        {
            value = string.IsNullOrEmpty(cell) ? 0f : float.Parse(cell, CultureInfo.InvariantCulture);
        }
        else if (type == typeof(GameObject))
        {
            value = string.IsNullOrEmpty(cell) ? null : Resources.Load(string.Format(ImportParam, cell)) as GameObject;
        }
        else
        {
            value = cell;
        }
        TargetField.SetValue(target, value);
    }
}
