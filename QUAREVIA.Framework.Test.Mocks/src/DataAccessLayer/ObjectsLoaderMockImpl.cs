/*
 * Test double for the objects loader that returns queued canned results instead of running stored
 * procedures. Tests enqueue results through the AddResult overloads. Each LoadObjects or
 * LoadObject call dequeues exactly one result in FIFO order, ignoring the procedure name. When
 * ThrowLoadObjectsException is set, every load call throws it before anything is dequeued. A
 * queued result can also carry output parameter values, which are copied by name onto the
 * DbParameters passed in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using QUAREVIA.Framework.Service.DataAccessLayerContract;
using System.Diagnostics.CodeAnalysis;

namespace QUAREVIA.Framework.Test.Mocks.DataAccessLayer
{
    [ExcludeFromCodeCoverage]
    public class ObjectsLoaderMockImpl : IObjectsLoader
    {
        /// <summary>
        /// This queue is shared by all load overloads. Each queued entry is consumed by one call.
        /// </summary>
        private readonly Queue<Result> _results = new Queue<Result>();
    
        /// <summary>
        /// The exception that will be thrown on every call of any LoadObject(s) method.
        /// </summary>
        public Exception ThrowLoadObjectsException { get; set; }

        #region IObjectLoader Members

        public IDictionary<Type, IList> LoadObjects(Type[] types, string spName, bool skipBadObjects, params DbParameter[] parameters)
        {
            // skipBadObjects is ignored; the call behaves exactly like the overload without it.
            return LoadObjects(types, spName, parameters);
        }

        public IDictionary<Type, IList> LoadObjects(Type[] types, string spName, params DbParameter[] parameters)
        {
            checkThrowException();
            // Queue.Dequeue throws InvalidOperationException when the queue is empty, so a test
            // must enqueue one result per expected load call.
            Result result = _results.Dequeue();
            // Simulates output parameters. With ParamValues {"@count": 5}, a passed parameter
            // named "@count" gets Value 5, and parameters without an entry keep their values.
            for (int i = 0; i < parameters.Length; i++)
            {
                if (result.ParamValues.ContainsKey(parameters[i].ParameterName))
                    parameters[i].Value = result.ParamValues[parameters[i].ParameterName];
            }
            return result.ResultData;
        }

        public IDictionary<Type, IList> LoadObjects(Type[] types, string spName, int timeout, params DbParameter[] parameters)
        {
            // The delegated call repeats this check and performs the single dequeue. The timeout
            // is ignored.
            checkThrowException();
            return LoadObjects(types, spName, parameters);
        }

        public List<T> LoadObjects<T>(string spName, params System.Data.Common.DbParameter[] parameters)
        {
            checkThrowException();
            IDictionary<Type, IList> result = LoadObjects(new Type[] { typeof(T) }, spName, parameters);
            List<T> list = new List<T>();
            // The queued result must have an entry for typeof(T), otherwise the indexer throws
            // KeyNotFoundException. Each item must also be castable to T.
            foreach (T item in result[typeof(T)])
            {
                list.Add(item);
            }
            return list;
        }

        public T LoadObject<T>(string spName, params System.Data.Common.DbParameter[] parameters)
        {
            checkThrowException();
            // Takes the first item of the typeof(T) list, so an empty list throws. Output
            // parameter values are not applied on this path.
            return (T)_results.Dequeue().ResultData[typeof(T)][0];
        }

        public void ExtendAutoMappingTypes(Type[] types)
        {
        }

        public IFieldMapper GetMapperByType(Type type)
        {
            throw new NotImplementedException();
        }

        #endregion
        #region public methods

        public void AddResult<T>(IList<T> result)
        {
            // Copies the items into an ArrayList so the result has the IList shape that the load
            // methods read. No output parameter values are attached.
            IList list = new ArrayList();
            foreach (T item in result)
            {
                list.Add(item);
            }
            Dictionary<Type, IList> dictionary = new Dictionary<Type, IList>();
            dictionary.Add(typeof(T), list);
            _results.Enqueue(new Result(dictionary, new Dictionary<string, object>()));
        }

        public void AddResult(IDictionary<Type, IList> result)
        {
            // The dictionary is stored by reference, so changes a test makes to it after enqueuing
            // are seen when it is dequeued.
            _results.Enqueue(new Result(result, new Dictionary<string, object>()));
        }

        public void AddResult(IDictionary<Type, IList> result, IDictionary<string, object> returnParams)
        {
            _results.Enqueue(new Result(result,returnParams));
        } 

        /// <summary>
        /// Clears all added results
        /// </summary>
        public void ClearQueue()
        {
            // Clears only the queued results. ThrowLoadObjectsException stays set.
            _results.Clear();
        }

        #endregion
        #region private methods

        private void checkThrowException()
        {
            if (ThrowLoadObjectsException != null)
                throw ThrowLoadObjectsException;
        }

        #endregion

        /// <summary>
        /// Pairs the object lists, keyed by requested type, with output parameter values keyed by
        /// parameter name.
        /// </summary>
        private class Result
        {
            public readonly IDictionary<Type, IList> ResultData;
            public readonly IDictionary<string, object> ParamValues;

            public Result(IDictionary<Type, IList> resultData, IDictionary<string, object> paramValues)
            {
                ResultData = resultData;
                ParamValues = paramValues;
            }
        }
    }
}
