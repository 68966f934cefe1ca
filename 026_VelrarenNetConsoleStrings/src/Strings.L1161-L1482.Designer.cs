namespace Velraren.Net.Console.Strings {
    using System;
    
    
    public partial class Strings {
        
        public static string L1161 {
            get {
                return ResourceManager.GetString("L1161", resourceCulture);
            }
        }
        
        public static string L1162 {
            get {
                return ResourceManager.GetString("L1162", resourceCulture);
            }
        }
        
        public static string L1163 {
            get {
                return ResourceManager.GetString("L1163", resourceCulture);
            }
        }
        
        public static string L1164 {
            get {
                return ResourceManager.GetString("L1164", resourceCulture);
            }
        }
        
        public static string L1165 {
            get {
                return ResourceManager.GetString("L1165", resourceCulture);
            }
        }
        
        public static string L1166 {
            get {
                return ResourceManager.GetString("L1166", resourceCulture);
            }
        }
        
        public static string L1167 {
            get {
                return ResourceManager.GetString("L1167", resourceCulture);
            }
        }
        
        public static string L1168 {
            get {
                return ResourceManager.GetString("L1168", resourceCulture);
            }
        }
        
        public static string L1169 {
            get {
                return ResourceManager.GetString("L1169", resourceCulture);
            }
        }
        
        public static string L1170 {
            get {
                return ResourceManager.GetString("L1170", resourceCulture);
            }
        }
        
        public static string L1171 {
            get {
                return ResourceManager.GetString("L1171", resourceCulture);
            }
        }
        
        public static string L1172 {
            get {
                return ResourceManager.GetString("L1172", resourceCulture);
            }
        }
        
        public static string L1173 {
            get {
                return ResourceManager.GetString("L1173", resourceCulture);
            }
        }
        
        public static string L1174 {
            get {
                return ResourceManager.GetString("L1174", resourceCulture);
            }
        }
        
        public static string L1175 {
            get {
                return ResourceManager.GetString("L1175", resourceCulture);
            }
        }
        
        public static string L1176 {
            get {
                return ResourceManager.GetString("L1176", resourceCulture);
            }
        }
        
        public static string L1177 {
            get {
                return ResourceManager.GetString("L1177", resourceCulture);
            }
        }
        
        public static string L1178 {
            get {
                return ResourceManager.GetString("L1178", resourceCulture);
            }
        }
        
        public static string L1179 {
            get {
                return ResourceManager.GetString("L1179", resourceCulture);
            }
        }
        
        public static string L1180 {
            get {
                return ResourceManager.GetString("L1180", resourceCulture);
            }
        }
        
        public static string L1181 {
            get {
                return ResourceManager.GetString("L1181", resourceCulture);
            }
        }
        
        public static string L1182 {
            get {
                return ResourceManager.GetString("L1182", resourceCulture);
            }
        }
        
        public static string L1183 {
            get {
                return ResourceManager.GetString("L1183", resourceCulture);
            }
        }
        
        public static string L1184 {
            get {
                return ResourceManager.GetString("L1184", resourceCulture);
            }
        }
        
        public static string L1185 {
            get {
                return ResourceManager.GetString("L1185", resourceCulture);
            }
        }
        
        public static string L1186 {
            get {
                return ResourceManager.GetString("L1186", resourceCulture);
            }
        }
        
        public static string L1187 {
            get {
                return ResourceManager.GetString("L1187", resourceCulture);
            }
        }
        
        public static string L1188 {
            get {
                return ResourceManager.GetString("L1188", resourceCulture);
            }
        }
        
        public static string L1189 {
            get {
                return ResourceManager.GetString("L1189", resourceCulture);
            }
        }
        
        public static string L1190 {
            get {
                return ResourceManager.GetString("L1190", resourceCulture);
            }
        }
        
        public static string L1191 {
            get {
                return ResourceManager.GetString("L1191", resourceCulture);
            }
        }
        
        public static string L1192 {
            get {
                return ResourceManager.GetString("L1192", resourceCulture);
            }
        }
        
        public static string L1193 {
            get {
                return ResourceManager.GetString("L1193", resourceCulture);
            }
        }
        
        public static string L1194 {
            get {
                return ResourceManager.GetString("L1194", resourceCulture);
            }
        }
        
        public static string L1195 {
            get {
                return ResourceManager.GetString("L1195", resourceCulture);
            }
        }
        
        public static string L1196 {
            get {
                return ResourceManager.GetString("L1196", resourceCulture);
            }
        }
        
        public static string L1197 {
            get {
                return ResourceManager.GetString("L1197", resourceCulture);
            }
        }
        
        public static string L1198 {
            get {
                return ResourceManager.GetString("L1198", resourceCulture);
            }
        }
        
        public static string L1199 {
            get {
                return ResourceManager.GetString("L1199", resourceCulture);
            }
        }
        
        public static string L1200 {
            get {
                return ResourceManager.GetString("L1200", resourceCulture);
            }
        }
        
        public static string L1201 {
            get {
                return ResourceManager.GetString("L1201", resourceCulture);
            }
        }
        
        public static string L1202 {
            get {
                return ResourceManager.GetString("L1202", resourceCulture);
            }
        }
        
        public static string L1203 {
            get {
                return ResourceManager.GetString("L1203", resourceCulture);
            }
        }
        
        public static string L1204 {
            get {
                return ResourceManager.GetString("L1204", resourceCulture);
            }
        }
        
        public static string L1205 {
            get {
                return ResourceManager.GetString("L1205", resourceCulture);
            }
        }
        
        public static string L1206 {
            get {
                return ResourceManager.GetString("L1206", resourceCulture);
            }
        }
        
        public static string L1207 {
            get {
                return ResourceManager.GetString("L1207", resourceCulture);
            }
        }
        
        public static string L1208 {
            get {
                return ResourceManager.GetString("L1208", resourceCulture);
            }
        }
        
        public static string L1209 {
            get {
                return ResourceManager.GetString("L1209", resourceCulture);
            }
        }
        
        public static string L1210 {
            get {
                return ResourceManager.GetString("L1210", resourceCulture);
            }
        }
        
        public static string L1211 {
            get {
                return ResourceManager.GetString("L1211", resourceCulture);
            }
        }
        
        public static string L1212 {
            get {
                return ResourceManager.GetString("L1212", resourceCulture);
            }
        }
        
        public static string L1213 {
            get {
                return ResourceManager.GetString("L1213", resourceCulture);
            }
        }
        
        public static string L1214 {
            get {
                return ResourceManager.GetString("L1214", resourceCulture);
            }
        }
        
        public static string L1215 {
            get {
                return ResourceManager.GetString("L1215", resourceCulture);
            }
        }
        
        public static string L1216 {
            get {
                return ResourceManager.GetString("L1216", resourceCulture);
            }
        }
        
        public static string L1217 {
            get {
                return ResourceManager.GetString("L1217", resourceCulture);
            }
        }
        
        public static string L1218 {
            get {
                return ResourceManager.GetString("L1218", resourceCulture);
            }
        }
        
        public static string L1219 {
            get {
                return ResourceManager.GetString("L1219", resourceCulture);
            }
        }
        
        public static string L1220 {
            get {
                return ResourceManager.GetString("L1220", resourceCulture);
            }
        }
        
        public static string L1221 {
            get {
                return ResourceManager.GetString("L1221", resourceCulture);
            }
        }
        
        public static string L1222 {
            get {
                return ResourceManager.GetString("L1222", resourceCulture);
            }
        }
        
        public static string L1223 {
            get {
                return ResourceManager.GetString("L1223", resourceCulture);
            }
        }
        
        public static string L1224 {
            get {
                return ResourceManager.GetString("L1224", resourceCulture);
            }
        }
        
        public static string L1225 {
            get {
                return ResourceManager.GetString("L1225", resourceCulture);
            }
        }
        
        public static string L1226 {
            get {
                return ResourceManager.GetString("L1226", resourceCulture);
            }
        }
        
        public static string L1227 {
            get {
                return ResourceManager.GetString("L1227", resourceCulture);
            }
        }
        
        public static string L1228 {
            get {
                return ResourceManager.GetString("L1228", resourceCulture);
            }
        }
        
        public static string L1229 {
            get {
                return ResourceManager.GetString("L1229", resourceCulture);
            }
        }
        
        public static string L1230 {
            get {
                return ResourceManager.GetString("L1230", resourceCulture);
            }
        }
        
        public static string L1231 {
            get {
                return ResourceManager.GetString("L1231", resourceCulture);
            }
        }
        
        public static string L1232 {
            get {
                return ResourceManager.GetString("L1232", resourceCulture);
            }
        }
        
        public static string L1233 {
            get {
                return ResourceManager.GetString("L1233", resourceCulture);
            }
        }
        
        public static string L1234 {
            get {
                return ResourceManager.GetString("L1234", resourceCulture);
            }
        }
        
        public static string L1235 {
            get {
                return ResourceManager.GetString("L1235", resourceCulture);
            }
        }
        
        public static string L1236 {
            get {
                return ResourceManager.GetString("L1236", resourceCulture);
            }
        }
        
        public static string L1237 {
            get {
                return ResourceManager.GetString("L1237", resourceCulture);
            }
        }
        
        public static string L1238 {
            get {
                return ResourceManager.GetString("L1238", resourceCulture);
            }
        }
        
        public static string L1239 {
            get {
                return ResourceManager.GetString("L1239", resourceCulture);
            }
        }
        
        public static string L1240 {
            get {
                return ResourceManager.GetString("L1240", resourceCulture);
            }
        }
        
        public static string L1241 {
            get {
                return ResourceManager.GetString("L1241", resourceCulture);
            }
        }
        
        public static string L1242 {
            get {
                return ResourceManager.GetString("L1242", resourceCulture);
            }
        }
        
        public static string L1243 {
            get {
                return ResourceManager.GetString("L1243", resourceCulture);
            }
        }
        
        public static string L1244 {
            get {
                return ResourceManager.GetString("L1244", resourceCulture);
            }
        }
        
        public static string L1245 {
            get {
                return ResourceManager.GetString("L1245", resourceCulture);
            }
        }
        
        public static string L1246 {
            get {
                return ResourceManager.GetString("L1246", resourceCulture);
            }
        }
        
        public static string L1247 {
            get {
                return ResourceManager.GetString("L1247", resourceCulture);
            }
        }
        
        public static string L1248 {
            get {
                return ResourceManager.GetString("L1248", resourceCulture);
            }
        }
        
        public static string L1249 {
            get {
                return ResourceManager.GetString("L1249", resourceCulture);
            }
        }
        
        public static string L1250 {
            get {
                return ResourceManager.GetString("L1250", resourceCulture);
            }
        }
        
        public static string L1251 {
            get {
                return ResourceManager.GetString("L1251", resourceCulture);
            }
        }
        
        public static string L1252 {
            get {
                return ResourceManager.GetString("L1252", resourceCulture);
            }
        }
        
        public static string L1253 {
            get {
                return ResourceManager.GetString("L1253", resourceCulture);
            }
        }
        
        public static string L1254 {
            get {
                return ResourceManager.GetString("L1254", resourceCulture);
            }
        }
        
        public static string L1255 {
            get {
                return ResourceManager.GetString("L1255", resourceCulture);
            }
        }
        
        public static string L1256 {
            get {
                return ResourceManager.GetString("L1256", resourceCulture);
            }
        }
        
        public static string L1257 {
            get {
                return ResourceManager.GetString("L1257", resourceCulture);
            }
        }
        
        public static string L1258 {
            get {
                return ResourceManager.GetString("L1258", resourceCulture);
            }
        }
        
        public static string L1259 {
            get {
                return ResourceManager.GetString("L1259", resourceCulture);
            }
        }
        
        public static string L1260 {
            get {
                return ResourceManager.GetString("L1260", resourceCulture);
            }
        }
        
        public static string L1261 {
            get {
                return ResourceManager.GetString("L1261", resourceCulture);
            }
        }
        
        public static string L1262 {
            get {
                return ResourceManager.GetString("L1262", resourceCulture);
            }
        }
        
        public static string L1263 {
            get {
                return ResourceManager.GetString("L1263", resourceCulture);
            }
        }
        
        public static string L1264 {
            get {
                return ResourceManager.GetString("L1264", resourceCulture);
            }
        }
        
        public static string L1265 {
            get {
                return ResourceManager.GetString("L1265", resourceCulture);
            }
        }
        
        public static string L1266 {
            get {
                return ResourceManager.GetString("L1266", resourceCulture);
            }
        }
        
        public static string L1267 {
            get {
                return ResourceManager.GetString("L1267", resourceCulture);
            }
        }
        
        public static string L1268 {
            get {
                return ResourceManager.GetString("L1268", resourceCulture);
            }
        }
        
        public static string L1269 {
            get {
                return ResourceManager.GetString("L1269", resourceCulture);
            }
        }
        
        public static string L1270 {
            get {
                return ResourceManager.GetString("L1270", resourceCulture);
            }
        }
        
        public static string L1271 {
            get {
                return ResourceManager.GetString("L1271", resourceCulture);
            }
        }
        
        public static string L1272 {
            get {
                return ResourceManager.GetString("L1272", resourceCulture);
            }
        }
        
        public static string L1273 {
            get {
                return ResourceManager.GetString("L1273", resourceCulture);
            }
        }
        
        public static string L1274 {
            get {
                return ResourceManager.GetString("L1274", resourceCulture);
            }
        }
        
        public static string L1275 {
            get {
                return ResourceManager.GetString("L1275", resourceCulture);
            }
        }
        
        public static string L1276 {
            get {
                return ResourceManager.GetString("L1276", resourceCulture);
            }
        }
        
        public static string L1277 {
            get {
                return ResourceManager.GetString("L1277", resourceCulture);
            }
        }
        
        public static string L1278 {
            get {
                return ResourceManager.GetString("L1278", resourceCulture);
            }
        }
        
        public static string L1279 {
            get {
                return ResourceManager.GetString("L1279", resourceCulture);
            }
        }
        
        public static string L1280 {
            get {
                return ResourceManager.GetString("L1280", resourceCulture);
            }
        }
        
        public static string L1281 {
            get {
                return ResourceManager.GetString("L1281", resourceCulture);
            }
        }
        
        public static string L1282 {
            get {
                return ResourceManager.GetString("L1282", resourceCulture);
            }
        }
        
        public static string L1283 {
            get {
                return ResourceManager.GetString("L1283", resourceCulture);
            }
        }
        
        public static string L1284 {
            get {
                return ResourceManager.GetString("L1284", resourceCulture);
            }
        }
        
        public static string L1285 {
            get {
                return ResourceManager.GetString("L1285", resourceCulture);
            }
        }
        
        public static string L1286 {
            get {
                return ResourceManager.GetString("L1286", resourceCulture);
            }
        }
        
        public static string L1287 {
            get {
                return ResourceManager.GetString("L1287", resourceCulture);
            }
        }
        
        public static string L1288 {
            get {
                return ResourceManager.GetString("L1288", resourceCulture);
            }
        }
        
        public static string L1289 {
            get {
                return ResourceManager.GetString("L1289", resourceCulture);
            }
        }
        
        public static string L1290 {
            get {
                return ResourceManager.GetString("L1290", resourceCulture);
            }
        }
        
        public static string L1291 {
            get {
                return ResourceManager.GetString("L1291", resourceCulture);
            }
        }
        
        public static string L1292 {
            get {
                return ResourceManager.GetString("L1292", resourceCulture);
            }
        }
        
        public static string L1293 {
            get {
                return ResourceManager.GetString("L1293", resourceCulture);
            }
        }
        
        public static string L1294 {
            get {
                return ResourceManager.GetString("L1294", resourceCulture);
            }
        }
        
        public static string L1295 {
            get {
                return ResourceManager.GetString("L1295", resourceCulture);
            }
        }
        
        public static string L1296 {
            get {
                return ResourceManager.GetString("L1296", resourceCulture);
            }
        }
        
        public static string L1297 {
            get {
                return ResourceManager.GetString("L1297", resourceCulture);
            }
        }
        
        public static string L1298 {
            get {
                return ResourceManager.GetString("L1298", resourceCulture);
            }
        }
        
        public static string L1299 {
            get {
                return ResourceManager.GetString("L1299", resourceCulture);
            }
        }
        
        public static string L1300 {
            get {
                return ResourceManager.GetString("L1300", resourceCulture);
            }
        }
        
        public static string L1301 {
            get {
                return ResourceManager.GetString("L1301", resourceCulture);
            }
        }
        
        public static string L1302 {
            get {
                return ResourceManager.GetString("L1302", resourceCulture);
            }
        }
        
        public static string L1303 {
            get {
                return ResourceManager.GetString("L1303", resourceCulture);
            }
        }
        
        public static string L1304 {
            get {
                return ResourceManager.GetString("L1304", resourceCulture);
            }
        }
        
        public static string L1305 {
            get {
                return ResourceManager.GetString("L1305", resourceCulture);
            }
        }
        
        public static string L1306 {
            get {
                return ResourceManager.GetString("L1306", resourceCulture);
            }
        }
        
        public static string L1307 {
            get {
                return ResourceManager.GetString("L1307", resourceCulture);
            }
        }
        
        public static string L1308 {
            get {
                return ResourceManager.GetString("L1308", resourceCulture);
            }
        }
        
        public static string L1309 {
            get {
                return ResourceManager.GetString("L1309", resourceCulture);
            }
        }
        
        public static string L1310 {
            get {
                return ResourceManager.GetString("L1310", resourceCulture);
            }
        }
        
        public static string L1311 {
            get {
                return ResourceManager.GetString("L1311", resourceCulture);
            }
        }
        
        public static string L1312 {
            get {
                return ResourceManager.GetString("L1312", resourceCulture);
            }
        }
        
        public static string L1313 {
            get {
                return ResourceManager.GetString("L1313", resourceCulture);
            }
        }
        
        public static string L1314 {
            get {
                return ResourceManager.GetString("L1314", resourceCulture);
            }
        }
        
        public static string L1315 {
            get {
                return ResourceManager.GetString("L1315", resourceCulture);
            }
        }
        
        public static string L1316 {
            get {
                return ResourceManager.GetString("L1316", resourceCulture);
            }
        }
        
        public static string L1317 {
            get {
                return ResourceManager.GetString("L1317", resourceCulture);
            }
        }
        
        public static string L1318 {
            get {
                return ResourceManager.GetString("L1318", resourceCulture);
            }
        }
        
        public static string L1319 {
            get {
                return ResourceManager.GetString("L1319", resourceCulture);
            }
        }
        
        public static string L1320 {
            get {
                return ResourceManager.GetString("L1320", resourceCulture);
            }
        }
        
        public static string L1321 {
            get {
                return ResourceManager.GetString("L1321", resourceCulture);
            }
        }
        
        public static string L1322 {
            get {
                return ResourceManager.GetString("L1322", resourceCulture);
            }
        }
        
        public static string L1323 {
            get {
                return ResourceManager.GetString("L1323", resourceCulture);
            }
        }
        
        public static string L1324 {
            get {
                return ResourceManager.GetString("L1324", resourceCulture);
            }
        }
        
        public static string L1325 {
            get {
                return ResourceManager.GetString("L1325", resourceCulture);
            }
        }
        
        public static string L1326 {
            get {
                return ResourceManager.GetString("L1326", resourceCulture);
            }
        }
        
        public static string L1327 {
            get {
                return ResourceManager.GetString("L1327", resourceCulture);
            }
        }
        
        public static string L1328 {
            get {
                return ResourceManager.GetString("L1328", resourceCulture);
            }
        }
        
        public static string L1329 {
            get {
                return ResourceManager.GetString("L1329", resourceCulture);
            }
        }
        
        public static string L1330 {
            get {
                return ResourceManager.GetString("L1330", resourceCulture);
            }
        }
        
        public static string L1331 {
            get {
                return ResourceManager.GetString("L1331", resourceCulture);
            }
        }
        
        public static string L1332 {
            get {
                return ResourceManager.GetString("L1332", resourceCulture);
            }
        }
        
        public static string L1333 {
            get {
                return ResourceManager.GetString("L1333", resourceCulture);
            }
        }
        
        public static string L1334 {
            get {
                return ResourceManager.GetString("L1334", resourceCulture);
            }
        }
        
        public static string L1335 {
            get {
                return ResourceManager.GetString("L1335", resourceCulture);
            }
        }
        
        public static string L1336 {
            get {
                return ResourceManager.GetString("L1336", resourceCulture);
            }
        }
        
        public static string L1337 {
            get {
                return ResourceManager.GetString("L1337", resourceCulture);
            }
        }
        
        public static string L1338 {
            get {
                return ResourceManager.GetString("L1338", resourceCulture);
            }
        }
        
        public static string L1339 {
            get {
                return ResourceManager.GetString("L1339", resourceCulture);
            }
        }
        
        public static string L1340 {
            get {
                return ResourceManager.GetString("L1340", resourceCulture);
            }
        }
        
        public static string L1341 {
            get {
                return ResourceManager.GetString("L1341", resourceCulture);
            }
        }
        
        public static string L1342 {
            get {
                return ResourceManager.GetString("L1342", resourceCulture);
            }
        }
        
        public static string L1343 {
            get {
                return ResourceManager.GetString("L1343", resourceCulture);
            }
        }
        
        public static string L1344 {
            get {
                return ResourceManager.GetString("L1344", resourceCulture);
            }
        }
        
        public static string L1345 {
            get {
                return ResourceManager.GetString("L1345", resourceCulture);
            }
        }
        
        public static string L1346 {
            get {
                return ResourceManager.GetString("L1346", resourceCulture);
            }
        }
        
        public static string L1347 {
            get {
                return ResourceManager.GetString("L1347", resourceCulture);
            }
        }
        
        public static string L1348 {
            get {
                return ResourceManager.GetString("L1348", resourceCulture);
            }
        }
        
        public static string L1349 {
            get {
                return ResourceManager.GetString("L1349", resourceCulture);
            }
        }
        
        public static string L1350 {
            get {
                return ResourceManager.GetString("L1350", resourceCulture);
            }
        }
        
        public static string L1351 {
            get {
                return ResourceManager.GetString("L1351", resourceCulture);
            }
        }
        
        public static string L1352 {
            get {
                return ResourceManager.GetString("L1352", resourceCulture);
            }
        }
        
        public static string L1353 {
            get {
                return ResourceManager.GetString("L1353", resourceCulture);
            }
        }
        
        public static string L1354 {
            get {
                return ResourceManager.GetString("L1354", resourceCulture);
            }
        }
        
        public static string L1355 {
            get {
                return ResourceManager.GetString("L1355", resourceCulture);
            }
        }
        
        public static string L1356 {
            get {
                return ResourceManager.GetString("L1356", resourceCulture);
            }
        }
        
        public static string L1357 {
            get {
                return ResourceManager.GetString("L1357", resourceCulture);
            }
        }
        
        public static string L1358 {
            get {
                return ResourceManager.GetString("L1358", resourceCulture);
            }
        }
        
        public static string L1359 {
            get {
                return ResourceManager.GetString("L1359", resourceCulture);
            }
        }
        
        public static string L1360 {
            get {
                return ResourceManager.GetString("L1360", resourceCulture);
            }
        }
        
        public static string L1361 {
            get {
                return ResourceManager.GetString("L1361", resourceCulture);
            }
        }
        
        public static string L1362 {
            get {
                return ResourceManager.GetString("L1362", resourceCulture);
            }
        }
        
        public static string L1363 {
            get {
                return ResourceManager.GetString("L1363", resourceCulture);
            }
        }
        
        public static string L1364 {
            get {
                return ResourceManager.GetString("L1364", resourceCulture);
            }
        }
        
        public static string L1365 {
            get {
                return ResourceManager.GetString("L1365", resourceCulture);
            }
        }
        
        public static string L1366 {
            get {
                return ResourceManager.GetString("L1366", resourceCulture);
            }
        }
        
        public static string L1367 {
            get {
                return ResourceManager.GetString("L1367", resourceCulture);
            }
        }
        
        public static string L1368 {
            get {
                return ResourceManager.GetString("L1368", resourceCulture);
            }
        }
        
        public static string L1369 {
            get {
                return ResourceManager.GetString("L1369", resourceCulture);
            }
        }
        
        public static string L1370 {
            get {
                return ResourceManager.GetString("L1370", resourceCulture);
            }
        }
        
        public static string L1371 {
            get {
                return ResourceManager.GetString("L1371", resourceCulture);
            }
        }
        
        public static string L1372 {
            get {
                return ResourceManager.GetString("L1372", resourceCulture);
            }
        }
        
        public static string L1373 {
            get {
                return ResourceManager.GetString("L1373", resourceCulture);
            }
        }
        
        public static string L1374 {
            get {
                return ResourceManager.GetString("L1374", resourceCulture);
            }
        }
        
        public static string L1375 {
            get {
                return ResourceManager.GetString("L1375", resourceCulture);
            }
        }
        
        public static string L1376 {
            get {
                return ResourceManager.GetString("L1376", resourceCulture);
            }
        }
        
        public static string L1377 {
            get {
                return ResourceManager.GetString("L1377", resourceCulture);
            }
        }
        
        public static string L1378 {
            get {
                return ResourceManager.GetString("L1378", resourceCulture);
            }
        }
        
        public static string L1379 {
            get {
                return ResourceManager.GetString("L1379", resourceCulture);
            }
        }
        
        public static string L1380 {
            get {
                return ResourceManager.GetString("L1380", resourceCulture);
            }
        }
        
        public static string L1381 {
            get {
                return ResourceManager.GetString("L1381", resourceCulture);
            }
        }
        
        public static string L1382 {
            get {
                return ResourceManager.GetString("L1382", resourceCulture);
            }
        }
        
        public static string L1383 {
            get {
                return ResourceManager.GetString("L1383", resourceCulture);
            }
        }
        
        public static string L1384 {
            get {
                return ResourceManager.GetString("L1384", resourceCulture);
            }
        }
        
        public static string L1385 {
            get {
                return ResourceManager.GetString("L1385", resourceCulture);
            }
        }
        
        public static string L1386 {
            get {
                return ResourceManager.GetString("L1386", resourceCulture);
            }
        }
        
        public static string L1387 {
            get {
                return ResourceManager.GetString("L1387", resourceCulture);
            }
        }
        
        public static string L1388 {
            get {
                return ResourceManager.GetString("L1388", resourceCulture);
            }
        }
        
        public static string L1389 {
            get {
                return ResourceManager.GetString("L1389", resourceCulture);
            }
        }
        
        public static string L1390 {
            get {
                return ResourceManager.GetString("L1390", resourceCulture);
            }
        }
        
        public static string L1391 {
            get {
                return ResourceManager.GetString("L1391", resourceCulture);
            }
        }
        
        public static string L1392 {
            get {
                return ResourceManager.GetString("L1392", resourceCulture);
            }
        }
        
        public static string L1393 {
            get {
                return ResourceManager.GetString("L1393", resourceCulture);
            }
        }
        
        public static string L1394 {
            get {
                return ResourceManager.GetString("L1394", resourceCulture);
            }
        }
        
        public static string L1395 {
            get {
                return ResourceManager.GetString("L1395", resourceCulture);
            }
        }
        
        public static string L1396 {
            get {
                return ResourceManager.GetString("L1396", resourceCulture);
            }
        }
        
        public static string L1397 {
            get {
                return ResourceManager.GetString("L1397", resourceCulture);
            }
        }
        
        public static string L1398 {
            get {
                return ResourceManager.GetString("L1398", resourceCulture);
            }
        }
        
        public static string L1399 {
            get {
                return ResourceManager.GetString("L1399", resourceCulture);
            }
        }
        
        public static string L1400 {
            get {
                return ResourceManager.GetString("L1400", resourceCulture);
            }
        }
        
        public static string L1401 {
            get {
                return ResourceManager.GetString("L1401", resourceCulture);
            }
        }
        
        public static string L1402 {
            get {
                return ResourceManager.GetString("L1402", resourceCulture);
            }
        }
        
        public static string L1403 {
            get {
                return ResourceManager.GetString("L1403", resourceCulture);
            }
        }
        
        public static string L1404 {
            get {
                return ResourceManager.GetString("L1404", resourceCulture);
            }
        }
        
        public static string L1405 {
            get {
                return ResourceManager.GetString("L1405", resourceCulture);
            }
        }
        
        public static string L1406 {
            get {
                return ResourceManager.GetString("L1406", resourceCulture);
            }
        }
        
        public static string L1407 {
            get {
                return ResourceManager.GetString("L1407", resourceCulture);
            }
        }
        
        public static string L1408 {
            get {
                return ResourceManager.GetString("L1408", resourceCulture);
            }
        }
        
        public static string L1409 {
            get {
                return ResourceManager.GetString("L1409", resourceCulture);
            }
        }
        
        public static string L1410 {
            get {
                return ResourceManager.GetString("L1410", resourceCulture);
            }
        }
        
        public static string L1411 {
            get {
                return ResourceManager.GetString("L1411", resourceCulture);
            }
        }
        
        public static string L1412 {
            get {
                return ResourceManager.GetString("L1412", resourceCulture);
            }
        }
        
        public static string L1413 {
            get {
                return ResourceManager.GetString("L1413", resourceCulture);
            }
        }
        
        public static string L1414 {
            get {
                return ResourceManager.GetString("L1414", resourceCulture);
            }
        }
        
        public static string L1415 {
            get {
                return ResourceManager.GetString("L1415", resourceCulture);
            }
        }
        
        public static string L1416 {
            get {
                return ResourceManager.GetString("L1416", resourceCulture);
            }
        }
        
        public static string L1417 {
            get {
                return ResourceManager.GetString("L1417", resourceCulture);
            }
        }
        
        public static string L1418 {
            get {
                return ResourceManager.GetString("L1418", resourceCulture);
            }
        }
        
        public static string L1419 {
            get {
                return ResourceManager.GetString("L1419", resourceCulture);
            }
        }
        
        public static string L1420 {
            get {
                return ResourceManager.GetString("L1420", resourceCulture);
            }
        }
        
        public static string L1421 {
            get {
                return ResourceManager.GetString("L1421", resourceCulture);
            }
        }
        
        public static string L1422 {
            get {
                return ResourceManager.GetString("L1422", resourceCulture);
            }
        }
        
        public static string L1423 {
            get {
                return ResourceManager.GetString("L1423", resourceCulture);
            }
        }
        
        public static string L1424 {
            get {
                return ResourceManager.GetString("L1424", resourceCulture);
            }
        }
        
        public static string L1425 {
            get {
                return ResourceManager.GetString("L1425", resourceCulture);
            }
        }
        
        public static string L1456 {
            get {
                return ResourceManager.GetString("L1456", resourceCulture);
            }
        }
        
        public static string L1457 {
            get {
                return ResourceManager.GetString("L1457", resourceCulture);
            }
        }
        
        public static string L1458 {
            get {
                return ResourceManager.GetString("L1458", resourceCulture);
            }
        }
        
        public static string L1459 {
            get {
                return ResourceManager.GetString("L1459", resourceCulture);
            }
        }
        
        public static string L1460 {
            get {
                return ResourceManager.GetString("L1460", resourceCulture);
            }
        }
        
        public static string L1461 {
            get {
                return ResourceManager.GetString("L1461", resourceCulture);
            }
        }
        
        public static string L1462 {
            get {
                return ResourceManager.GetString("L1462", resourceCulture);
            }
        }
        
        public static string L1463 {
            get {
                return ResourceManager.GetString("L1463", resourceCulture);
            }
        }
        
        public static string L1464 {
            get {
                return ResourceManager.GetString("L1464", resourceCulture);
            }
        }
        
        public static string L1465 {
            get {
                return ResourceManager.GetString("L1465", resourceCulture);
            }
        }
        
        public static string L1466 {
            get {
                return ResourceManager.GetString("L1466", resourceCulture);
            }
        }
        
        public static string L1467 {
            get {
                return ResourceManager.GetString("L1467", resourceCulture);
            }
        }
        
        public static string L1468 {
            get {
                return ResourceManager.GetString("L1468", resourceCulture);
            }
        }
        
        public static string L1469 {
            get {
                return ResourceManager.GetString("L1469", resourceCulture);
            }
        }
        
        public static string L1470 {
            get {
                return ResourceManager.GetString("L1470", resourceCulture);
            }
        }
        
        public static string L1471 {
            get {
                return ResourceManager.GetString("L1471", resourceCulture);
            }
        }
        
        public static string L1472 {
            get {
                return ResourceManager.GetString("L1472", resourceCulture);
            }
        }
        
        public static string L1473 {
            get {
                return ResourceManager.GetString("L1473", resourceCulture);
            }
        }
        
        public static string L1474 {
            get {
                return ResourceManager.GetString("L1474", resourceCulture);
            }
        }
        
        public static string L1475 {
            get {
                return ResourceManager.GetString("L1475", resourceCulture);
            }
        }
        
        public static string L1476 {
            get {
                return ResourceManager.GetString("L1476", resourceCulture);
            }
        }
        
        public static string L1477 {
            get {
                return ResourceManager.GetString("L1477", resourceCulture);
            }
        }
        
        public static string L1478 {
            get {
                return ResourceManager.GetString("L1478", resourceCulture);
            }
        }
        
        public static string L1479 {
            get {
                return ResourceManager.GetString("L1479", resourceCulture);
            }
        }
        
        public static string L1480 {
            get {
                return ResourceManager.GetString("L1480", resourceCulture);
            }
        }
        
        public static string L1481 {
            get {
                return ResourceManager.GetString("L1481", resourceCulture);
            }
        }
        
        public static string L1482 {
            get {
                return ResourceManager.GetString("L1482", resourceCulture);
            }
        }
    }
}
