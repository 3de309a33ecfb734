/*
 * Validates objects by reflection. Validate reads every public property carrying an
 * AbstractCustomAttribute-derived attribute, passes the property value to each attribute's
 * Validate, and collects a FieidEntity for each property that fails. The result starts successful
 * and is marked failed, with the collected list as ValidateMessage, only if some property failed.
 * CheckProperty makes the same attribute calls but discards their results.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PubVIP
{
    /// <summary>
    /// 数据验证扩展工具类
    /// </summary>
    public static class ValidateExtensions
    {
        /// <summary>
        /// 对象数据验证
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static ValidateResultEntity Validate<T>(this T entity)
            where T : class
        {
            ValidateResultEntity result = new ValidateResultEntity();
            result.IsValidateSuccess = true;

            List<FieidEntity> list = new List<FieidEntity>();
            Type type = entity.GetType();
            PropertyInfo[] propertis = type.GetProperties();

            foreach (var item in propertis)
            {
                if (item.IsDefined(typeof(AbstractCustomAttribute), true))
                {
                    foreach (AbstractCustomAttribute attribute in item.GetCustomAttributes(typeof(AbstractCustomAttribute), true))
                    {
                        if (attribute == null)
                        {
                            throw new Exception("AbstractCustomAttribute not instantiate");
                        }
                        var fieidEntity = attribute.Validate(item.GetValue(entity, null));

                        // A non-null FieidEntity means failure; only the first failing attribute
                        // per property is recorded, tagged with the property and type names, and
                        // the rest are skipped.
                        if (fieidEntity != null)
                        {
                            fieidEntity.FieidName = item.Name;
                            fieidEntity.FieidType = item.PropertyType.Name;
                            list.Add(fieidEntity);
                            break;
                        }
                    }
                }
            }

            // ValidateMessage is assigned only on failure; on success it keeps whatever
            // ValidateResultEntity sets by default.
            if (list.Count > 0)
            {
                result.ValidateMessage = list;
                result.IsValidateSuccess = false;
            }
            return result;
        }

        /// <summary>
        /// 验证配置
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="property"></param>
        private static void CheckProperty(object entity, PropertyInfo property)
        {
            if (property.IsDefined(typeof(AbstractCustomAttribute), true))
            {
                foreach (AbstractCustomAttribute attribute in property.GetCustomAttributes(typeof(AbstractCustomAttribute), true))
                {
                    if (attribute == null)
                    {
                        throw new Exception("AbstractCustomAttribute not instantiate");
                    }
                    // Return values are ignored, so only an exception thrown by an attribute's
                    // Validate reaches the caller.
                    attribute.Validate(property.GetValue(entity, null));
                }
            }
        }
    }
}
