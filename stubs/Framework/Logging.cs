// Stand-in for the ERP framework's data auditing (Logging.AuditingDataRepository, Logging.Model): change-tracker entries written to an audit table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Logging.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Npgsql;

namespace Logging.Model
{
    public class LogDataModel
    {
        public string IPAddress { get; set; }
        public int UserCode { get; set; }
        public int MenuCode { get; set; }
        public string UserNameWin { get; set; }
        public string UserDescription { get; set; }
        public string UserDescriptionAr { get; set; }
        public string MenuDescription { get; set; }
        public string MenuDescriptionAr { get; set; }
        public string Remarks { get; set; }
        public string RemarksAr { get; set; }
        public bool IsAuditingDataEnabled { get; set; }
    }

    public class AuditDataModel
    {
        public string TableName { get; set; }
        public string Action { get; set; }
        public string KeyValues { get; set; }
        public string OldValues { get; set; }
        public string NewValues { get; set; }
        public int UserCode { get; set; }
        public string UserDescription { get; set; }
        public string UserDescriptionAr { get; set; }
        public int MenuCode { get; set; }
        public string MenuDescription { get; set; }
        public string MenuDescriptionAr { get; set; }
        public string IPAddress { get; set; }
        public string UserNameWin { get; set; }
        public string Remarks { get; set; }
        public string RemarksAr { get; set; }
        public DateTime ActionDate { get; set; }
        internal EntityEntry Entry { get; set; }
    }
}

namespace Logging
{
    public class AuditingDataRepository
    {
        private readonly string _connectionString;

        public AuditingDataRepository(string connectionString)
        {
            _connectionString = connectionString;
        }

        public void CopyObject<T>(object source, ref T target)
        {
            object boxed = target;
            foreach (var member in typeof(T).GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                if (member is PropertyInfo property && property.CanWrite && TryRead(source, member.Name, property.PropertyType, out var value))
                    property.SetValue(boxed, value);
                else if (member is FieldInfo field && !field.IsInitOnly && TryRead(source, member.Name, field.FieldType, out value))
                    field.SetValue(boxed, value);
            }
            target = (T)boxed;
        }

        private static bool TryRead(object source, string name, Type type, out object value)
        {
            value = null;
            var sourceType = source.GetType();
            var property = sourceType.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            var field = sourceType.GetField(name, BindingFlags.Public | BindingFlags.Instance);
            if (property != null && property.CanRead && type.IsAssignableFrom(property.PropertyType))
                value = property.GetValue(source);
            else if (field != null && type.IsAssignableFrom(field.FieldType))
                value = field.GetValue(source);
            else
                return false;
            return true;
        }

        public List<AuditDataModel> GetLogEntries(IEnumerable<EntityEntry> entries, LogDataModel logData)
        {
            return entries.Where(e => e.State == EntityState.Added || e.State == EntityState.Modified || e.State == EntityState.Deleted)
                .Select(e => new AuditDataModel
                {
                    TableName = e.Metadata.GetTableName() ?? e.Metadata.ClrType.Name,
                    Action = e.State.ToString(),
                    KeyValues = ToJson(e.Properties.Where(p => p.Metadata.IsPrimaryKey()), p => p.CurrentValue),
                    OldValues = e.State == EntityState.Added ? null : ToJson(e.Properties.Where(p => e.State == EntityState.Deleted || p.IsModified), p => p.OriginalValue),
                    NewValues = e.State == EntityState.Deleted ? null : ToJson(e.Properties.Where(p => e.State == EntityState.Added || p.IsModified), p => p.CurrentValue),
                    UserCode = logData.UserCode,
                    UserDescription = logData.UserDescription,
                    UserDescriptionAr = logData.UserDescriptionAr,
                    MenuCode = logData.MenuCode,
                    MenuDescription = logData.MenuDescription,
                    MenuDescriptionAr = logData.MenuDescriptionAr,
                    IPAddress = logData.IPAddress,
                    UserNameWin = logData.UserNameWin,
                    Remarks = logData.Remarks,
                    RemarksAr = logData.RemarksAr,
                    ActionDate = DateTime.Now,
                    Entry = e
                }).ToList();
        }

        private static string ToJson(IEnumerable<PropertyEntry> properties, Func<PropertyEntry, object> value)
        {
            return JsonSerializer.Serialize(properties.ToDictionary(p => p.Metadata.Name, value));
        }

        public void Log(List<AuditDataModel> logEntries)
        {
            if (logEntries == null || logEntries.Count == 0)
                return;
            using var connection = new NpgsqlConnection(_connectionString);
            connection.Open();
            using (var create = new NpgsqlCommand("CREATE TABLE IF NOT EXISTS auditdata (auditdatacode serial PRIMARY KEY, tablename text, action text, keyvalues text, oldvalues text, newvalues text, usercode int, userdescription text, userdescriptionar text, menucode int, menudescription text, menudescriptionar text, ipaddress text, usernamewin text, remarks text, remarksar text, actiondate timestamp)", connection))
                create.ExecuteNonQuery();
            foreach (var entry in logEntries)
            {
                if (entry.Entry != null && entry.Action == nameof(EntityState.Added))
                {
                    entry.KeyValues = ToJson(entry.Entry.Properties.Where(p => p.Metadata.IsPrimaryKey()), p => p.CurrentValue);
                    entry.NewValues = ToJson(entry.Entry.Properties, p => p.CurrentValue);
                }
                var columns = new Dictionary<string, object>
                {
                    ["tablename"] = entry.TableName, ["action"] = entry.Action, ["keyvalues"] = entry.KeyValues, ["oldvalues"] = entry.OldValues,
                    ["newvalues"] = entry.NewValues, ["usercode"] = entry.UserCode, ["userdescription"] = entry.UserDescription,
                    ["userdescriptionar"] = entry.UserDescriptionAr, ["menucode"] = entry.MenuCode, ["menudescription"] = entry.MenuDescription,
                    ["menudescriptionar"] = entry.MenuDescriptionAr, ["ipaddress"] = entry.IPAddress, ["usernamewin"] = entry.UserNameWin,
                    ["remarks"] = entry.Remarks, ["remarksar"] = entry.RemarksAr, ["actiondate"] = entry.ActionDate
                };
                using var insert = new NpgsqlCommand($"INSERT INTO auditdata ({string.Join(", ", columns.Keys)}) VALUES ({string.Join(", ", columns.Keys.Select(k => "@" + k))})", connection);
                foreach (var column in columns)
                    insert.Parameters.AddWithValue(column.Key, column.Value ?? DBNull.Value);
                insert.ExecuteNonQuery();
            }
        }
    }
}
