// Stand-in for the HKLM registry that CalvaVo's Windows service reads and writes for it:
// values kept per subkey in a file of the stand-in's data folder, read back when it starts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace ServiceStandIn
{
    public class RegistryStore
    {
        private readonly string file;
        private readonly Dictionary<string, Dictionary<string, object>> keys;
        private readonly DataContractSerializer serializer =
            new DataContractSerializer(typeof(Dictionary<string, Dictionary<string, object>>), new[] { typeof(string[]) });

        public RegistryStore(string file)
        {
            this.file = file;
            keys = new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);
            if (File.Exists(file))
                using (var stream = File.OpenRead(file))
                    foreach (var key in (Dictionary<string, Dictionary<string, object>>)serializer.ReadObject(stream))
                        keys[key.Key] = new Dictionary<string, object>(key.Value, StringComparer.OrdinalIgnoreCase);
        }

        public object Read(string subkey, string name)
        {
            lock (keys)
                return keys.TryGetValue(subkey, out var values) && values.TryGetValue(name, out var value) ? value : null;
        }

        public string[] ValueNames(string subkey)
        {
            lock (keys)
                return keys.TryGetValue(subkey, out var values) ? values.Keys.ToArray() : new string[0];
        }

        // Stores the value as the registry would for its kind (RegistryValueKind as int); false when it can't be.
        public bool Write(string subkey, string name, object value, int valuekind)
        {
            object typed;
            try
            {
                switch (valuekind)
                {
                    case 3: typed = (byte[])value; break;
                    case 4: typed = Convert.ToInt32(value, CultureInfo.InvariantCulture); break;
                    case 7: typed = (string[])value; break;
                    case 11: typed = Convert.ToInt64(value, CultureInfo.InvariantCulture); break;
                    default: typed = Convert.ToString(value, CultureInfo.InvariantCulture); break;
                }
            }
            catch (Exception)
            {
                return false;
            }
            lock (keys)
            {
                if (!keys.TryGetValue(subkey, out var values))
                    keys[subkey] = values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                values[name] = typed;
                Save();
            }
            return true;
        }

        public bool Delete(string subkey, string name)
        {
            lock (keys)
            {
                if (!keys.TryGetValue(subkey, out var values) || !values.Remove(name))
                    return false;
                Save();
                return true;
            }
        }

        private void Save()
        {
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, keys);
                File.WriteAllBytes(file, stream.ToArray());
            }
        }
    }
}
