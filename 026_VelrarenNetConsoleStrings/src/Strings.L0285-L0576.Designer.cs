namespace Velraren.Net.Console.Strings {
    using System;
    
    
    public partial class Strings {

        public static string L0285 {
            get {
                return ResourceManager.GetString("L0285", resourceCulture);
            }
        }
        
        public static string L0286 {
            get {
                return ResourceManager.GetString("L0286", resourceCulture);
            }
        }

        public static string L0287 {
            get {
                return ResourceManager.GetString("L0287", resourceCulture);
            }
        }

        public static string L0288 {
            get {
                return ResourceManager.GetString("L0288", resourceCulture);
            }
        }

        public static string L0289 {
            get {
                return ResourceManager.GetString("L0289", resourceCulture);
            }
        }

        public static string L0290 {
            get {
                return ResourceManager.GetString("L0290", resourceCulture);
            }
        }

        public static string L0291 {
            get {
                return ResourceManager.GetString("L0291", resourceCulture);
            }
        }

        public static string L0292 {
            get {
                return ResourceManager.GetString("L0292", resourceCulture);
            }
        }

        public static string L0293 {
            get {
                return ResourceManager.GetString("L0293", resourceCulture);
            }
        }

        public static string L0294 {
            get {
                return ResourceManager.GetString("L0294", resourceCulture);
            }
        }

        public static string L0295 {
            get {
                return ResourceManager.GetString("L0295", resourceCulture);
            }
        }

        public static string L0296 {
            get {
                return ResourceManager.GetString("L0296", resourceCulture);
            }
        }

        public static string L0297 {
            get {
                return ResourceManager.GetString("L0297", resourceCulture);
            }
        }

        public static string L0298 {
            get {
                return ResourceManager.GetString("L0298", resourceCulture);
            }
        }

        public static string L0299 {
            get {
                return ResourceManager.GetString("L0299", resourceCulture);
            }
        }

        public static string L0300 {
            get {
                return ResourceManager.GetString("L0300", resourceCulture);
            }
        }

        public static string L0301 {
            get {
                return ResourceManager.GetString("L0301", resourceCulture);
            }
        }

        public static string L0302 {
            get {
                return ResourceManager.GetString("L0302", resourceCulture);
            }
        }

        public static string L0303 {
            get {
                return ResourceManager.GetString("L0303", resourceCulture);
            }
        }

        public static string L0304 {
            get {
                return ResourceManager.GetString("L0304", resourceCulture);
            }
        }

        public static string L0305 {
            get {
                return ResourceManager.GetString("L0305", resourceCulture);
            }
        }

        public static string L0306 {
            get {
                return ResourceManager.GetString("L0306", resourceCulture);
            }
        }

        public static string L0307 {
            get {
                return ResourceManager.GetString("L0307", resourceCulture);
            }
        }

        public static string L0308 {
            get {
                return ResourceManager.GetString("L0308", resourceCulture);
            }
        }

        public static string L0309 {
            get {
                return ResourceManager.GetString("L0309", resourceCulture);
            }
        }

        public static string L0310 {
            get {
                return ResourceManager.GetString("L0310", resourceCulture);
            }
        }

        public static string L0311 {
            get {
                return ResourceManager.GetString("L0311", resourceCulture);
            }
        }

        public static string L0312 {
            get {
                return ResourceManager.GetString("L0312", resourceCulture);
            }
        }

        public static string L0313 {
            get {
                return ResourceManager.GetString("L0313", resourceCulture);
            }
        }

        public static string L0314 {
            get {
                return ResourceManager.GetString("L0314", resourceCulture);
            }
        }

        public static string L0315 {
            get {
                return ResourceManager.GetString("L0315", resourceCulture);
            }
        }

        public static string L0316 {
            get {
                return ResourceManager.GetString("L0316", resourceCulture);
            }
        }

        public static string L0317 {
            get {
                return ResourceManager.GetString("L0317", resourceCulture);
            }
        }

        public static string L0318 {
            get {
                return ResourceManager.GetString("L0318", resourceCulture);
            }
        }

        public static string L0319 {
            get {
                return ResourceManager.GetString("L0319", resourceCulture);
            }
        }

        public static string L0320 {
            get {
                return ResourceManager.GetString("L0320", resourceCulture);
            }
        }

        public static string L0321 {
            get {
                return ResourceManager.GetString("L0321", resourceCulture);
            }
        }

        public static string L0322 {
            get {
                return ResourceManager.GetString("L0322", resourceCulture);
            }
        }

        public static string L0323 {
            get {
                return ResourceManager.GetString("L0323", resourceCulture);
            }
        }

        public static string L0324 {
            get {
                return ResourceManager.GetString("L0324", resourceCulture);
            }
        }

        public static string L0325 {
            get {
                return ResourceManager.GetString("L0325", resourceCulture);
            }
        }

        public static string L0326 {
            get {
                return ResourceManager.GetString("L0326", resourceCulture);
            }
        }

        public static string L0327 {
            get {
                return ResourceManager.GetString("L0327", resourceCulture);
            }
        }

        public static string L0328 {
            get {
                return ResourceManager.GetString("L0328", resourceCulture);
            }
        }

        public static string L0329 {
            get {
                return ResourceManager.GetString("L0329", resourceCulture);
            }
        }

        public static string L0330 {
            get {
                return ResourceManager.GetString("L0330", resourceCulture);
            }
        }

        public static string L0331 {
            get {
                return ResourceManager.GetString("L0331", resourceCulture);
            }
        }

        public static string L0332 {
            get {
                return ResourceManager.GetString("L0332", resourceCulture);
            }
        }

        public static string L0333 {
            get {
                return ResourceManager.GetString("L0333", resourceCulture);
            }
        }

        public static string L0334 {
            get {
                return ResourceManager.GetString("L0334", resourceCulture);
            }
        }

        public static string L0335 {
            get {
                return ResourceManager.GetString("L0335", resourceCulture);
            }
        }

        public static string L0336 {
            get {
                return ResourceManager.GetString("L0336", resourceCulture);
            }
        }

        public static string L0337 {
            get {
                return ResourceManager.GetString("L0337", resourceCulture);
            }
        }

        public static string L0338 {
            get {
                return ResourceManager.GetString("L0338", resourceCulture);
            }
        }

        public static string L0339 {
            get {
                return ResourceManager.GetString("L0339", resourceCulture);
            }
        }

        public static string L0340 {
            get {
                return ResourceManager.GetString("L0340", resourceCulture);
            }
        }

        public static string L0341 {
            get {
                return ResourceManager.GetString("L0341", resourceCulture);
            }
        }

        public static string L0342 {
            get {
                return ResourceManager.GetString("L0342", resourceCulture);
            }
        }

        public static string L0343 {
            get {
                return ResourceManager.GetString("L0343", resourceCulture);
            }
        }

        public static string L0344 {
            get {
                return ResourceManager.GetString("L0344", resourceCulture);
            }
        }

        public static string L0345 {
            get {
                return ResourceManager.GetString("L0345", resourceCulture);
            }
        }

        public static string L0346 {
            get {
                return ResourceManager.GetString("L0346", resourceCulture);
            }
        }

        public static string L0347 {
            get {
                return ResourceManager.GetString("L0347", resourceCulture);
            }
        }

        public static string L0348 {
            get {
                return ResourceManager.GetString("L0348", resourceCulture);
            }
        }

        public static string L0349 {
            get {
                return ResourceManager.GetString("L0349", resourceCulture);
            }
        }

        public static string L0350 {
            get {
                return ResourceManager.GetString("L0350", resourceCulture);
            }
        }

        public static string L0351 {
            get {
                return ResourceManager.GetString("L0351", resourceCulture);
            }
        }

        public static string L0352 {
            get {
                return ResourceManager.GetString("L0352", resourceCulture);
            }
        }

        public static string L0353 {
            get {
                return ResourceManager.GetString("L0353", resourceCulture);
            }
        }

        public static string L0354 {
            get {
                return ResourceManager.GetString("L0354", resourceCulture);
            }
        }

        public static string L0355 {
            get {
                return ResourceManager.GetString("L0355", resourceCulture);
            }
        }

        public static string L0356 {
            get {
                return ResourceManager.GetString("L0356", resourceCulture);
            }
        }

        public static string L0357 {
            get {
                return ResourceManager.GetString("L0357", resourceCulture);
            }
        }

        public static string L0358 {
            get {
                return ResourceManager.GetString("L0358", resourceCulture);
            }
        }

        public static string L0359 {
            get {
                return ResourceManager.GetString("L0359", resourceCulture);
            }
        }

        public static string L0360 {
            get {
                return ResourceManager.GetString("L0360", resourceCulture);
            }
        }

        public static string L0361 {
            get {
                return ResourceManager.GetString("L0361", resourceCulture);
            }
        }

        public static string L0362 {
            get {
                return ResourceManager.GetString("L0362", resourceCulture);
            }
        }

        public static string L0363 {
            get {
                return ResourceManager.GetString("L0363", resourceCulture);
            }
        }

        public static string L0364 {
            get {
                return ResourceManager.GetString("L0364", resourceCulture);
            }
        }

        public static string L0365 {
            get {
                return ResourceManager.GetString("L0365", resourceCulture);
            }
        }

        public static string L0366 {
            get {
                return ResourceManager.GetString("L0366", resourceCulture);
            }
        }

        public static string L0367 {
            get {
                return ResourceManager.GetString("L0367", resourceCulture);
            }
        }

        public static string L0368 {
            get {
                return ResourceManager.GetString("L0368", resourceCulture);
            }
        }

        public static string L0369 {
            get {
                return ResourceManager.GetString("L0369", resourceCulture);
            }
        }

        public static string L0370 {
            get {
                return ResourceManager.GetString("L0370", resourceCulture);
            }
        }

        public static string L0371 {
            get {
                return ResourceManager.GetString("L0371", resourceCulture);
            }
        }

        public static string L0372 {
            get {
                return ResourceManager.GetString("L0372", resourceCulture);
            }
        }

        public static string L0373 {
            get {
                return ResourceManager.GetString("L0373", resourceCulture);
            }
        }

        public static string L0374 {
            get {
                return ResourceManager.GetString("L0374", resourceCulture);
            }
        }

        public static string L0375 {
            get {
                return ResourceManager.GetString("L0375", resourceCulture);
            }
        }

        public static string L0376 {
            get {
                return ResourceManager.GetString("L0376", resourceCulture);
            }
        }

        public static string L0377 {
            get {
                return ResourceManager.GetString("L0377", resourceCulture);
            }
        }

        public static string L0378 {
            get {
                return ResourceManager.GetString("L0378", resourceCulture);
            }
        }

        public static string L0379 {
            get {
                return ResourceManager.GetString("L0379", resourceCulture);
            }
        }

        public static string L0380 {
            get {
                return ResourceManager.GetString("L0380", resourceCulture);
            }
        }

        public static string L0381 {
            get {
                return ResourceManager.GetString("L0381", resourceCulture);
            }
        }

        public static string L0382 {
            get {
                return ResourceManager.GetString("L0382", resourceCulture);
            }
        }

        public static string L0383 {
            get {
                return ResourceManager.GetString("L0383", resourceCulture);
            }
        }

        public static string L0384 {
            get {
                return ResourceManager.GetString("L0384", resourceCulture);
            }
        }

        public static string L0385 {
            get {
                return ResourceManager.GetString("L0385", resourceCulture);
            }
        }

        public static string L0386 {
            get {
                return ResourceManager.GetString("L0386", resourceCulture);
            }
        }

        public static string L0387 {
            get {
                return ResourceManager.GetString("L0387", resourceCulture);
            }
        }

        public static string L0388 {
            get {
                return ResourceManager.GetString("L0388", resourceCulture);
            }
        }

        public static string L0389 {
            get {
                return ResourceManager.GetString("L0389", resourceCulture);
            }
        }

        public static string L0390 {
            get {
                return ResourceManager.GetString("L0390", resourceCulture);
            }
        }

        public static string L0391 {
            get {
                return ResourceManager.GetString("L0391", resourceCulture);
            }
        }

        public static string L0392 {
            get {
                return ResourceManager.GetString("L0392", resourceCulture);
            }
        }

        public static string L0393 {
            get {
                return ResourceManager.GetString("L0393", resourceCulture);
            }
        }

        public static string L0394 {
            get {
                return ResourceManager.GetString("L0394", resourceCulture);
            }
        }

        public static string L0395 {
            get {
                return ResourceManager.GetString("L0395", resourceCulture);
            }
        }

        public static string L0396 {
            get {
                return ResourceManager.GetString("L0396", resourceCulture);
            }
        }

        public static string L0397 {
            get {
                return ResourceManager.GetString("L0397", resourceCulture);
            }
        }

        public static string L0398 {
            get {
                return ResourceManager.GetString("L0398", resourceCulture);
            }
        }

        public static string L0399 {
            get {
                return ResourceManager.GetString("L0399", resourceCulture);
            }
        }

        public static string L0400 {
            get {
                return ResourceManager.GetString("L0400", resourceCulture);
            }
        }

        public static string L0401 {
            get {
                return ResourceManager.GetString("L0401", resourceCulture);
            }
        }

        public static string L0402 {
            get {
                return ResourceManager.GetString("L0402", resourceCulture);
            }
        }

        public static string L0403 {
            get {
                return ResourceManager.GetString("L0403", resourceCulture);
            }
        }

        public static string L0404 {
            get {
                return ResourceManager.GetString("L0404", resourceCulture);
            }
        }

        public static string L0405 {
            get {
                return ResourceManager.GetString("L0405", resourceCulture);
            }
        }

        public static string L0406 {
            get {
                return ResourceManager.GetString("L0406", resourceCulture);
            }
        }

        public static string L0407 {
            get {
                return ResourceManager.GetString("L0407", resourceCulture);
            }
        }

        public static string L0408 {
            get {
                return ResourceManager.GetString("L0408", resourceCulture);
            }
        }

        public static string L0409 {
            get {
                return ResourceManager.GetString("L0409", resourceCulture);
            }
        }

        public static string L0410 {
            get {
                return ResourceManager.GetString("L0410", resourceCulture);
            }
        }

        public static string L0411 {
            get {
                return ResourceManager.GetString("L0411", resourceCulture);
            }
        }

        public static string L0412 {
            get {
                return ResourceManager.GetString("L0412", resourceCulture);
            }
        }

        public static string L0413 {
            get {
                return ResourceManager.GetString("L0413", resourceCulture);
            }
        }

        public static string L0414 {
            get {
                return ResourceManager.GetString("L0414", resourceCulture);
            }
        }

        public static string L0415 {
            get {
                return ResourceManager.GetString("L0415", resourceCulture);
            }
        }

        public static string L0416 {
            get {
                return ResourceManager.GetString("L0416", resourceCulture);
            }
        }

        public static string L0417 {
            get {
                return ResourceManager.GetString("L0417", resourceCulture);
            }
        }

        public static string L0418 {
            get {
                return ResourceManager.GetString("L0418", resourceCulture);
            }
        }

        public static string L0419 {
            get {
                return ResourceManager.GetString("L0419", resourceCulture);
            }
        }

        public static string L0420 {
            get {
                return ResourceManager.GetString("L0420", resourceCulture);
            }
        }

        public static string L0421 {
            get {
                return ResourceManager.GetString("L0421", resourceCulture);
            }
        }

        public static string L0422 {
            get {
                return ResourceManager.GetString("L0422", resourceCulture);
            }
        }

        public static string L0423 {
            get {
                return ResourceManager.GetString("L0423", resourceCulture);
            }
        }

        public static string L0424 {
            get {
                return ResourceManager.GetString("L0424", resourceCulture);
            }
        }

        public static string L0425 {
            get {
                return ResourceManager.GetString("L0425", resourceCulture);
            }
        }

        public static string L0426 {
            get {
                return ResourceManager.GetString("L0426", resourceCulture);
            }
        }

        public static string L0427 {
            get {
                return ResourceManager.GetString("L0427", resourceCulture);
            }
        }

        public static string L0428 {
            get {
                return ResourceManager.GetString("L0428", resourceCulture);
            }
        }

        public static string L0429 {
            get {
                return ResourceManager.GetString("L0429", resourceCulture);
            }
        }

        public static string L0430 {
            get {
                return ResourceManager.GetString("L0430", resourceCulture);
            }
        }

        public static string L0431 {
            get {
                return ResourceManager.GetString("L0431", resourceCulture);
            }
        }

        public static string L0432 {
            get {
                return ResourceManager.GetString("L0432", resourceCulture);
            }
        }

        public static string L0433 {
            get {
                return ResourceManager.GetString("L0433", resourceCulture);
            }
        }

        public static string L0434 {
            get {
                return ResourceManager.GetString("L0434", resourceCulture);
            }
        }

        public static string L0435 {
            get {
                return ResourceManager.GetString("L0435", resourceCulture);
            }
        }

        public static string L0436 {
            get {
                return ResourceManager.GetString("L0436", resourceCulture);
            }
        }

        public static string L0437 {
            get {
                return ResourceManager.GetString("L0437", resourceCulture);
            }
        }

        public static string L0438 {
            get {
                return ResourceManager.GetString("L0438", resourceCulture);
            }
        }

        public static string L0439 {
            get {
                return ResourceManager.GetString("L0439", resourceCulture);
            }
        }

        public static string L0440 {
            get {
                return ResourceManager.GetString("L0440", resourceCulture);
            }
        }

        public static string L0441 {
            get {
                return ResourceManager.GetString("L0441", resourceCulture);
            }
        }

        public static string L0442 {
            get {
                return ResourceManager.GetString("L0442", resourceCulture);
            }
        }

        public static string L0443 {
            get {
                return ResourceManager.GetString("L0443", resourceCulture);
            }
        }

        public static string L0444 {
            get {
                return ResourceManager.GetString("L0444", resourceCulture);
            }
        }

        public static string L0445 {
            get {
                return ResourceManager.GetString("L0445", resourceCulture);
            }
        }

        public static string L0446 {
            get {
                return ResourceManager.GetString("L0446", resourceCulture);
            }
        }

        public static string L0447 {
            get {
                return ResourceManager.GetString("L0447", resourceCulture);
            }
        }

        public static string L0448 {
            get {
                return ResourceManager.GetString("L0448", resourceCulture);
            }
        }

        public static string L0449 {
            get {
                return ResourceManager.GetString("L0449", resourceCulture);
            }
        }

        public static string L0450 {
            get {
                return ResourceManager.GetString("L0450", resourceCulture);
            }
        }

        public static string L0451 {
            get {
                return ResourceManager.GetString("L0451", resourceCulture);
            }
        }

        public static string L0452 {
            get {
                return ResourceManager.GetString("L0452", resourceCulture);
            }
        }

        public static string L0453 {
            get {
                return ResourceManager.GetString("L0453", resourceCulture);
            }
        }

        public static string L0454 {
            get {
                return ResourceManager.GetString("L0454", resourceCulture);
            }
        }

        public static string L0455 {
            get {
                return ResourceManager.GetString("L0455", resourceCulture);
            }
        }

        public static string L0456 {
            get {
                return ResourceManager.GetString("L0456", resourceCulture);
            }
        }

        public static string L0457 {
            get {
                return ResourceManager.GetString("L0457", resourceCulture);
            }
        }

        public static string L0458 {
            get {
                return ResourceManager.GetString("L0458", resourceCulture);
            }
        }

        public static string L0459 {
            get {
                return ResourceManager.GetString("L0459", resourceCulture);
            }
        }

        public static string L0460 {
            get {
                return ResourceManager.GetString("L0460", resourceCulture);
            }
        }

        public static string L0461 {
            get {
                return ResourceManager.GetString("L0461", resourceCulture);
            }
        }

        public static string L0462 {
            get {
                return ResourceManager.GetString("L0462", resourceCulture);
            }
        }

        public static string L0463 {
            get {
                return ResourceManager.GetString("L0463", resourceCulture);
            }
        }

        public static string L0464 {
            get {
                return ResourceManager.GetString("L0464", resourceCulture);
            }
        }

        public static string L0465 {
            get {
                return ResourceManager.GetString("L0465", resourceCulture);
            }
        }

        public static string L0466 {
            get {
                return ResourceManager.GetString("L0466", resourceCulture);
            }
        }

        public static string L0467 {
            get {
                return ResourceManager.GetString("L0467", resourceCulture);
            }
        }

        public static string L0468 {
            get {
                return ResourceManager.GetString("L0468", resourceCulture);
            }
        }

        public static string L0469 {
            get {
                return ResourceManager.GetString("L0469", resourceCulture);
            }
        }

        public static string L0470 {
            get {
                return ResourceManager.GetString("L0470", resourceCulture);
            }
        }

        public static string L0471 {
            get {
                return ResourceManager.GetString("L0471", resourceCulture);
            }
        }

        public static string L0472 {
            get {
                return ResourceManager.GetString("L0472", resourceCulture);
            }
        }

        public static string L0473 {
            get {
                return ResourceManager.GetString("L0473", resourceCulture);
            }
        }

        public static string L0474 {
            get {
                return ResourceManager.GetString("L0474", resourceCulture);
            }
        }

        public static string L0475 {
            get {
                return ResourceManager.GetString("L0475", resourceCulture);
            }
        }

        public static string L0476 {
            get {
                return ResourceManager.GetString("L0476", resourceCulture);
            }
        }

        public static string L0477 {
            get {
                return ResourceManager.GetString("L0477", resourceCulture);
            }
        }

        public static string L0478 {
            get {
                return ResourceManager.GetString("L0478", resourceCulture);
            }
        }

        public static string L0479 {
            get {
                return ResourceManager.GetString("L0479", resourceCulture);
            }
        }

        public static string L0480 {
            get {
                return ResourceManager.GetString("L0480", resourceCulture);
            }
        }

        public static string L0481 {
            get {
                return ResourceManager.GetString("L0481", resourceCulture);
            }
        }

        public static string L0482 {
            get {
                return ResourceManager.GetString("L0482", resourceCulture);
            }
        }

        public static string L0483 {
            get {
                return ResourceManager.GetString("L0483", resourceCulture);
            }
        }

        public static string L0484 {
            get {
                return ResourceManager.GetString("L0484", resourceCulture);
            }
        }

        public static string L0485 {
            get {
                return ResourceManager.GetString("L0485", resourceCulture);
            }
        }

        public static string L0486 {
            get {
                return ResourceManager.GetString("L0486", resourceCulture);
            }
        }

        public static string L0487 {
            get {
                return ResourceManager.GetString("L0487", resourceCulture);
            }
        }

        public static string L0488 {
            get {
                return ResourceManager.GetString("L0488", resourceCulture);
            }
        }

        public static string L0489 {
            get {
                return ResourceManager.GetString("L0489", resourceCulture);
            }
        }

        public static string L0490 {
            get {
                return ResourceManager.GetString("L0490", resourceCulture);
            }
        }

        public static string L0491 {
            get {
                return ResourceManager.GetString("L0491", resourceCulture);
            }
        }

        public static string L0492 {
            get {
                return ResourceManager.GetString("L0492", resourceCulture);
            }
        }

        public static string L0493 {
            get {
                return ResourceManager.GetString("L0493", resourceCulture);
            }
        }

        public static string L0494 {
            get {
                return ResourceManager.GetString("L0494", resourceCulture);
            }
        }

        public static string L0495 {
            get {
                return ResourceManager.GetString("L0495", resourceCulture);
            }
        }

        public static string L0496 {
            get {
                return ResourceManager.GetString("L0496", resourceCulture);
            }
        }

        public static string L0497 {
            get {
                return ResourceManager.GetString("L0497", resourceCulture);
            }
        }

        public static string L0498 {
            get {
                return ResourceManager.GetString("L0498", resourceCulture);
            }
        }

        public static string L0499 {
            get {
                return ResourceManager.GetString("L0499", resourceCulture);
            }
        }

        public static string L0500 {
            get {
                return ResourceManager.GetString("L0500", resourceCulture);
            }
        }

        public static string L0501 {
            get {
                return ResourceManager.GetString("L0501", resourceCulture);
            }
        }

        public static string L0502 {
            get {
                return ResourceManager.GetString("L0502", resourceCulture);
            }
        }

        public static string L0503 {
            get {
                return ResourceManager.GetString("L0503", resourceCulture);
            }
        }

        public static string L0504 {
            get {
                return ResourceManager.GetString("L0504", resourceCulture);
            }
        }

        public static string L0505 {
            get {
                return ResourceManager.GetString("L0505", resourceCulture);
            }
        }

        public static string L0506 {
            get {
                return ResourceManager.GetString("L0506", resourceCulture);
            }
        }

        public static string L0507 {
            get {
                return ResourceManager.GetString("L0507", resourceCulture);
            }
        }

        public static string L0508 {
            get {
                return ResourceManager.GetString("L0508", resourceCulture);
            }
        }

        public static string L0509 {
            get {
                return ResourceManager.GetString("L0509", resourceCulture);
            }
        }

        public static string L0510 {
            get {
                return ResourceManager.GetString("L0510", resourceCulture);
            }
        }

        public static string L0511 {
            get {
                return ResourceManager.GetString("L0511", resourceCulture);
            }
        }

        public static string L0512 {
            get {
                return ResourceManager.GetString("L0512", resourceCulture);
            }
        }

        public static string L0513 {
            get {
                return ResourceManager.GetString("L0513", resourceCulture);
            }
        }

        public static string L0514 {
            get {
                return ResourceManager.GetString("L0514", resourceCulture);
            }
        }

        public static string L0515 {
            get {
                return ResourceManager.GetString("L0515", resourceCulture);
            }
        }

        public static string L0516 {
            get {
                return ResourceManager.GetString("L0516", resourceCulture);
            }
        }

        public static string L0517 {
            get {
                return ResourceManager.GetString("L0517", resourceCulture);
            }
        }

        public static string L0518 {
            get {
                return ResourceManager.GetString("L0518", resourceCulture);
            }
        }

        public static string L0519 {
            get {
                return ResourceManager.GetString("L0519", resourceCulture);
            }
        }

        public static string L0520 {
            get {
                return ResourceManager.GetString("L0520", resourceCulture);
            }
        }

        public static string L0521 {
            get {
                return ResourceManager.GetString("L0521", resourceCulture);
            }
        }

        public static string L0522 {
            get {
                return ResourceManager.GetString("L0522", resourceCulture);
            }
        }

        public static string L0523 {
            get {
                return ResourceManager.GetString("L0523", resourceCulture);
            }
        }

        public static string L0524 {
            get {
                return ResourceManager.GetString("L0524", resourceCulture);
            }
        }

        public static string L0525 {
            get {
                return ResourceManager.GetString("L0525", resourceCulture);
            }
        }

        public static string L0526 {
            get {
                return ResourceManager.GetString("L0526", resourceCulture);
            }
        }

        public static string L0527 {
            get {
                return ResourceManager.GetString("L0527", resourceCulture);
            }
        }

        public static string L0528 {
            get {
                return ResourceManager.GetString("L0528", resourceCulture);
            }
        }

        public static string L0529 {
            get {
                return ResourceManager.GetString("L0529", resourceCulture);
            }
        }

        public static string L0530 {
            get {
                return ResourceManager.GetString("L0530", resourceCulture);
            }
        }

        public static string L0531 {
            get {
                return ResourceManager.GetString("L0531", resourceCulture);
            }
        }

        public static string L0532 {
            get {
                return ResourceManager.GetString("L0532", resourceCulture);
            }
        }

        public static string L0533 {
            get {
                return ResourceManager.GetString("L0533", resourceCulture);
            }
        }

        public static string L0534 {
            get {
                return ResourceManager.GetString("L0534", resourceCulture);
            }
        }

        public static string L0535 {
            get {
                return ResourceManager.GetString("L0535", resourceCulture);
            }
        }

        public static string L0536 {
            get {
                return ResourceManager.GetString("L0536", resourceCulture);
            }
        }

        public static string L0537 {
            get {
                return ResourceManager.GetString("L0537", resourceCulture);
            }
        }

        public static string L0538 {
            get {
                return ResourceManager.GetString("L0538", resourceCulture);
            }
        }

        public static string L0539 {
            get {
                return ResourceManager.GetString("L0539", resourceCulture);
            }
        }

        public static string L0540 {
            get {
                return ResourceManager.GetString("L0540", resourceCulture);
            }
        }

        public static string L0541 {
            get {
                return ResourceManager.GetString("L0541", resourceCulture);
            }
        }

        public static string L0542 {
            get {
                return ResourceManager.GetString("L0542", resourceCulture);
            }
        }

        public static string L0543 {
            get {
                return ResourceManager.GetString("L0543", resourceCulture);
            }
        }

        public static string L0544 {
            get {
                return ResourceManager.GetString("L0544", resourceCulture);
            }
        }

        public static string L0545 {
            get {
                return ResourceManager.GetString("L0545", resourceCulture);
            }
        }

        public static string L0546 {
            get {
                return ResourceManager.GetString("L0546", resourceCulture);
            }
        }

        public static string L0547 {
            get {
                return ResourceManager.GetString("L0547", resourceCulture);
            }
        }

        public static string L0548 {
            get {
                return ResourceManager.GetString("L0548", resourceCulture);
            }
        }

        public static string L0549 {
            get {
                return ResourceManager.GetString("L0549", resourceCulture);
            }
        }

        public static string L0550 {
            get {
                return ResourceManager.GetString("L0550", resourceCulture);
            }
        }

        public static string L0551 {
            get {
                return ResourceManager.GetString("L0551", resourceCulture);
            }
        }

        public static string L0552 {
            get {
                return ResourceManager.GetString("L0552", resourceCulture);
            }
        }

        public static string L0553 {
            get {
                return ResourceManager.GetString("L0553", resourceCulture);
            }
        }

        public static string L0554 {
            get {
                return ResourceManager.GetString("L0554", resourceCulture);
            }
        }

        public static string L0555 {
            get {
                return ResourceManager.GetString("L0555", resourceCulture);
            }
        }

        public static string L0556 {
            get {
                return ResourceManager.GetString("L0556", resourceCulture);
            }
        }

        public static string L0557 {
            get {
                return ResourceManager.GetString("L0557", resourceCulture);
            }
        }

        public static string L0558 {
            get {
                return ResourceManager.GetString("L0558", resourceCulture);
            }
        }

        public static string L0559 {
            get {
                return ResourceManager.GetString("L0559", resourceCulture);
            }
        }

        public static string L0560 {
            get {
                return ResourceManager.GetString("L0560", resourceCulture);
            }
        }

        public static string L0561 {
            get {
                return ResourceManager.GetString("L0561", resourceCulture);
            }
        }

        public static string L0562 {
            get {
                return ResourceManager.GetString("L0562", resourceCulture);
            }
        }

        public static string L0563 {
            get {
                return ResourceManager.GetString("L0563", resourceCulture);
            }
        }

        public static string L0564 {
            get {
                return ResourceManager.GetString("L0564", resourceCulture);
            }
        }

        public static string L0565 {
            get {
                return ResourceManager.GetString("L0565", resourceCulture);
            }
        }

        public static string L0566 {
            get {
                return ResourceManager.GetString("L0566", resourceCulture);
            }
        }

        public static string L0567 {
            get {
                return ResourceManager.GetString("L0567", resourceCulture);
            }
        }

        public static string L0568 {
            get {
                return ResourceManager.GetString("L0568", resourceCulture);
            }
        }

        public static string L0569 {
            get {
                return ResourceManager.GetString("L0569", resourceCulture);
            }
        }

        public static string L0570 {
            get {
                return ResourceManager.GetString("L0570", resourceCulture);
            }
        }

        public static string L0571 {
            get {
                return ResourceManager.GetString("L0571", resourceCulture);
            }
        }

        public static string L0572 {
            get {
                return ResourceManager.GetString("L0572", resourceCulture);
            }
        }

        public static string L0573 {
            get {
                return ResourceManager.GetString("L0573", resourceCulture);
            }
        }

        public static string L0574 {
            get {
                return ResourceManager.GetString("L0574", resourceCulture);
            }
        }

        public static string L0575 {
            get {
                return ResourceManager.GetString("L0575", resourceCulture);
            }
        }
        
        public static string L0576 {
            get {
                return ResourceManager.GetString("L0576", resourceCulture);
            }
        }
    }
}
