/*
 * Builds an array of T from CSV bytes. Every public field of T marked with ColumnMappingAttribute
 * yields one handle, and each handle is given the header record once. Each data record is then
 * passed through every handle into a fresh T.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using System.IO;
using LitJson;
using EasyMotion2D;
using Kent.Boogaart.KBCsv;

public static class CsvImporter {
    public static T[] Parser<T>(byte[] data) {
        var handles = GetFieldHandles(typeof(T));
        using (var reader = new CsvReader(new StreamReader(new MemoryStream(data)))) {
            var header = reader.ReadHeaderRecord();
            foreach (var v in handles) v.Init(header);

            var results = new List<T>();
            DataRecord record;
            while ((record = reader.ReadDataRecord()) != null) {
                // Activator.CreateInstance<T> needs a public parameterless constructor, and the
                // same handle objects are reused for every row.
                var d = Activator.CreateInstance<T>();
                foreach (var v in handles) v.ParseTo(record, d);
                results.Add(d);
            }
            return results.ToArray();
        }
    }

    static ColumnMappingAttribute[] GetFieldHandles(System.Type type) {
        var fields = type.GetFields();
        List<ColumnMappingAttribute> attributes = new List<ColumnMappingAttribute>();
        foreach (var field in fields) {
            if(Attribute.IsDefined(field, typeof(ColumnMappingAttribute))) {
                var thisAtt = (ColumnMappingAttribute) Attribute.GetCustomAttribute(field, typeof(ColumnMappingAttribute));
                // The attribute instance returned here keeps the field, and it is this object that
                // later receives the header and each record.
                thisAtt.TargetField = field;
                attributes.Add(thisAtt);
            }
        }
        return attributes.ToArray();
    }
}
