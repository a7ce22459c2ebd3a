/*
 * Maps plain objects to SQLite rows by reflection, matching column names to property names.
 * DateTime values are stored as tick counts, which Time and Ticks convert back and forth. Each
 * database method opens and closes the connection itself only when OpenConnection is true;
 * otherwise the caller must keep the connection open around the call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Threading;



namespace DraviRix.DaliBuster2Driver
{
    public  static class DbUtils
    {
       
        /// <summary>
        /// Returns false, leaving the object untouched, for DBNull values, for missing names and
        /// for read-only properties.
        /// </summary>
        public static bool DbPropertySet(Object p, String propName,Object value)
        {
            if (value is DBNull)
                return false;
            
            

            PropertyInfo dataProp = p.GetType().GetProperty(propName);
            if ((dataProp == null) || (!dataProp.CanWrite))
                return false;
            if(dataProp.PropertyType == typeof(DateTime))
            {
                // The value must be a boxed long holding ticks, or the unboxing cast throws.
                dataProp.SetValue(p, new DateTime((long)value), null);


            }
            else
            {
                dataProp.SetValue(p, Convert.ChangeType(value, dataProp.PropertyType), null);

            }
           
            return true;
        }



        /// <summary>
        /// Reads the reader to its end, creating one T per row. Columns without a matching property
        /// are skipped, and an empty result gives an empty array. The caller keeps ownership of the
        /// reader.
        /// </summary>
        public static T[] FromDbReader<T>(DbDataReader dr)
            where T : class, new()
        {
          
            ArrayList arrayList = new ArrayList();
            while (dr.Read())
            {
      
                T newRow = new T();
                for (int i = 0; i < dr.FieldCount; i++)
                {
                    String propName = dr.GetName(i);
                    Object value = dr.GetValue(i);
                    DbPropertySet(newRow, propName, value);
                    if(i == 800000)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                arrayList.Add(newRow);

            }
            return (T[])arrayList.ToArray(typeof(T));
        }

        public static long Insert<T>(SQLiteConnection connection,Boolean OpenConnection,T record, string tablename)
        {
            // Insert into table (col1, col2) Values(data1, data 2)
            string Insertpart = "(";
            string Datapart = "(";
            PropertyInfo[] Properties = typeof(T).GetProperties();
            int counter = 0;
            List<string> values = new List<string>();

            foreach (var Property in Properties)
            {
                // dont do it with database assigned ID
                if (Property.Name == "Id")
                {
                    continue;
                }


                PropertyInfo objProperty = record.GetType().GetProperty(Property.Name);
                var objValue = record.GetType().GetProperty(Property.Name).GetValue(record, null);
                if (objProperty.PropertyType != typeof(byte[]))
                {
                    if (counter++ != 0)
                    {
                        Insertpart += " , ";
                        Datapart += " , ";
                    }
                    Insertpart += Property.Name;
                    Datapart += "@p" + values.Count;
                    if(objProperty.PropertyType == typeof(DateTime))
                    {
                        values.Add(((DateTime)objValue).Ticks.ToString());
                    }
                    else
                    {
                        values.Add(objValue.ToString());

                    }
                    
                }
            }

            // closing parethesis
            Insertpart += ")";
            Datapart += ")";

            string query = "INSERT INTO " + tablename + " " + Insertpart + " VALUES " + Datapart;
            // The appended SELECT makes the scalar result the rowid of the new row, which is then
            // parsed as a long.
            query += "; SELECT last_insert_rowid() AS RecordID;";
            long newRowId = 0;
            try
            {
                using (SQLiteCommand command = new SQLiteCommand(query, connection))
                {
                    for (int i = 0; i < values.Count; i++)
                    {
                        command.Parameters.AddWithValue("@p" + i, values[i]);
                    }

                    // open connection 

                    if (OpenConnection)
                    {
                        connection.Open();
                    }

                    // execute the query and get the rowid of the inserted row
                    newRowId = long.Parse(command.ExecuteScalar().ToString());

                }
            }
            finally
            {
                if (OpenConnection)
                {
                    connection.Close();
                }
            }

            return newRowId;
        }

        /// <summary>
        /// Tables whose names contain AwgSamples are read whole and ignore custom_query. For any
        /// other table, custom_query is inserted as the WHERE clause text. Any exception while
        /// reading or mapping rows returns null, whereas a query that matches nothing returns an
        /// empty array.
        /// </summary>
        public static T[] GetRecords<T>(SQLiteConnection connection, Boolean OpenConnection, string tablename, string custom_query) where T:class,new()
        {
            try
            {
                string query = "";
                if (tablename.Contains("AwgSamples"))
                {
                    query = String.Format("SELECT * FROM {0}", tablename);
                }
                else
                {
                    query = String.Format("SELECT * FROM {0} WHERE {1}; ", tablename,custom_query);
                }

                using (SQLiteCommand command = new SQLiteCommand(query, connection))
                {
                    
                    if (OpenConnection)
                    {
                        connection.Open();
                    }
                    SQLiteDataReader dr = null;
                    try
                    {
                        dr = command.ExecuteReader();
                        return FromDbReader<T>(dr);
                    }
                    catch(Exception)
                    {
                       

                    }
                    finally
                    {
                        // The reader is disposed here before the outer finally closes the
                        // connection.
                        if (dr != null)
                        {
                            dr.Dispose();

                        }
                    }


                }
            }
            finally
            {
                if (OpenConnection)
                {
                    connection.Close();
                }
            }

            return null;

        }

        /// <summary>
        /// Deletes a single record from the database
        /// </summary>
        /// <param field="tablename"></param>
        /// <param field="field"></param>
        /// <param field="value"></param>
        /// <returns></returns>
        public static int DeleteRecord(SQLiteConnection connection,Boolean OpenConnection,string tablename, string field, string value)
        {
            // Sample command
            // DELETE FROM Table WHERE ID = '88'      ...Delete stuff from table where ID is 88
            string query = String.Format("DELETE FROM {0} WHERE {1}=@value", tablename, field);

            // Only the value is bound as a parameter; tablename and field go into the SQL text as
            // given. Returns the number of deleted rows.
            try
            {
                using (SQLiteCommand command = new SQLiteCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@value", value);

                    // open connection 

                    if (OpenConnection)
                    {
                        connection.Open();
                    }

                    // execte the query and get the nummber of affected rows
                    return command.ExecuteNonQuery();

                }
            }
            finally
            {
                if (OpenConnection)
                {
                    connection.Close();
                }
            }
        }





        // To convert ticks to DateTime use this...
        //     DateTime yourDate = new DateTime(ticks); 
        // To convert from DateTime to long, use this...
        //    long ticks = yourDate.Ticks;

        public static DateTime Time(long ticks)
        {
            // Inverse of Ticks, matching how Insert stores DateTime values and how DbPropertySet
            // reads them back.
            return new DateTime(ticks); 
        }

        public static long  Ticks(DateTime time)
        {
            return time.Ticks;
        }

        
    }
}
